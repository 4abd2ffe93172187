/// <summary>
/// Struct contract: fill the struct from a SceneData and report its marshaled byte size.
/// </summary>
internal interface IMarshalable
{
	void LoadFrom(SceneData scene);

	int GetByteSize();
}
