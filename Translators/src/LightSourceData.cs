/// <summary>
/// Holds one light in a fixed-order layout and exposes it as an Eyeshot ILightsData. The fields are
/// laid out sequentially in 16-byte groups. Each Vector3 is paired with a float (Direction+Enabled,
/// Position+SpotExponent, Attenuation+LightType), and the last group is two floats plus padding.
/// That gives 3×16 + 3×16 + 16 = 112 bytes, a multiple of 16 as Direct3D 11 constant buffers
/// require. The interface members are explicit, so they are reached only through ILightsData, which
/// boxes the struct.
/// </summary>
internal struct LightSourceData : devDept.Graphics.ILightsData
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Ambient;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Diffuse;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector4 Specular;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector3 Direction;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float Enabled;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector3 Position;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float SpotExponent;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public SharpDX.Vector3 Attenuation;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float LightType;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float SpotCosCutoff;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public float ShadowYield;
	/// <summary>
	/// Fills the last 16-byte group after SpotCosCutoff and ShadowYield (4 + 4 + 8 bytes). Removing
	/// it or reordering any field above shifts the byte layout.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private SharpDX.Vector2 Padding;

	/// <summary>
	/// Enabled is stored as 1 or 0 so that it fits the float slot. A disabled light, or a null
	/// diffuse, leaves the three colors as they were. Only diffuse is tested for null, so ambient
	/// and specular must be supplied together with it, each with four values for the Vector4
	/// constructor.
	/// </summary>
	internal void Configure(bool enabled, float[] diffuse, float[] ambient, float[] specular)
	{
		Enabled = enabled ? 1f : 0f;
		if (!enabled)
		{
			return;
		}

		if (diffuse != null)
		{
			Diffuse = new SharpDX.Vector4(diffuse);
			Ambient = new SharpDX.Vector4(ambient);
			Specular = new SharpDX.Vector4(specular);
		}

	}

	float[] devDept.Graphics.ILightsData.Position
	{
		get
		{
			return Position.ToArray();
		}
	}

	float[] devDept.Graphics.ILightsData.Direction
	{
		get
		{
			return Direction.ToArray();
		}
	}

	float[] devDept.Graphics.ILightsData.Ambient
	{
		get
		{
			return Ambient.ToArray();
		}
	}

	float[] devDept.Graphics.ILightsData.Diffuse
	{
		get
		{
			return Diffuse.ToArray();
		}
	}

	float[] devDept.Graphics.ILightsData.Specular
	{
		get
		{
			return Specular.ToArray();
		}
	}

	/// <summary>
	/// Attenuation packs the constant, linear and quadratic factors into X, Y and Z.
	/// </summary>
	float devDept.Graphics.ILightsData.ConstantAttenuation
	{
		get
		{
			return Attenuation.X;
		}
	}

	float devDept.Graphics.ILightsData.LinearAttenuation
	{
		get
		{
			return Attenuation.Y;
		}
	}

	float devDept.Graphics.ILightsData.QuadraticAttenuation
	{
		get
		{
			return Attenuation.Z;
		}
	}

	float devDept.Graphics.ILightsData.SpotCosCutoff
	{
		get
		{
			return SpotCosCutoff;
		}
	}

	float devDept.Graphics.ILightsData.SpotExponent
	{
		get
		{
			return SpotExponent;
		}
	}

	/// <summary>
	/// Floors the float, so 0.9 gives 0, 1.0 gives 1 and -0.5 gives -1.
	/// </summary>
	int devDept.Graphics.ILightsData.YieldShadow
	{
		get
		{
			return (int)System.Math.Floor((double)ShadowYield);
		}
	}

	/// <summary>
	/// The cast to int truncates toward zero before the enum cast, so 2.7 becomes value 2 and -0.5
	/// becomes 0, unlike the floor used for YieldShadow.
	/// </summary>
	devDept.Graphics.lightType devDept.Graphics.ILightsData.Type
	{
		get
		{
			return (devDept.Graphics.lightType)(int)LightType;
		}
	}
}
