internal sealed partial class MemberBinder
{
	/// <summary>
	/// Builds the slot in a local and assigns target only at the end, so if any step throws, the
	/// caller's target keeps its previous value.
	/// </summary>
	public static void AllocateNamedSlot(BindFlags flags, ref BindingTarget target, string name)
	{
		BindingTarget slot = null;
		TakeActiveSlot(flags, ref slot);
		BindByName(name, flags, ref slot);
		aum.pzd(ref slot);
		hos(ref slot);
		target = slot;
	}

	public static void AllocateSizedSlot(BindFlags flags, ConstantRecord record, ref BindingTarget target, string name)
	{
		int index = 0;
		BindingTarget slot = null;
		BindingTarget source = null;
		source = hlt((IHandleProvider)record, ref index);
		TakeBlankSlot(flags, ref slot);
		hol(name, flags, ref slot);
		slot.dje_zTMNVTKBP_ejd.dje_zL8ECETV7_ejd.dje_zXBZQRHEETQTFQAQAC78VF_ejd = aum.pxw(flags, 5L, (ulong)source.dje_zLQ5CWZUA_ejd.dje_zB66TL2JJ_ejd, slot);
		aum.pzd(ref slot);
		hos(ref slot);
		// The counter is raised only while this field is below 15; at 15 or more the slot is still
		// bound, but uncounted.
		if ((int)flags.dje_zNKLJT8HT_ejd.dje_zQCUQCFW7_ejd < 15)
		{
			flags.dje_zA9Y3VWTPUF4KRV2_ejd.dje_z3A4LG2KSKA7U49G9RA6NR_ejd++;
		}
		// Runs after the counter update, with the finished slot.
		hop(record, slot);
		target = slot;
	}

	public static void TakeBlankSlot(BindFlags flags, ref BindingTarget target)
	{
		// The index is read before the kwh/kxp check, so the slot taken is the one at the index as
		// it stood before any kxp call.
		int position = (int)flags.dje_z3U5DGPB7THX56G2_ejd;
		if (afj.kwh(flags) < 0)
		{
			afj.kxp(flags);
		}
		// Slots are reused from the array, so the fresh state set below replaces whatever the slot
		// held before.
		target = flags.dje_z7FLU9TGH_ejd[position];
		flags.dje_zHUM3TXV54YFG6XA_ejd++;
		target.dje_zDHM6L8FMN9SYB3DDCZ76C_ejd = (dje_z386SCKGCRD9JLUZETQM9TWE4YDUELLZDE5M55WGB_ejd)0;
		target.dje_zTMNVTKBP_ejd.dje_zL8ECETV7_ejd = new ModelState();
		target.dje_zTMNVTKBP_ejd.dje_zL8ECETV7_ejd.dje_zZDCCA3QFGX5UQGQ_ejd = target.dje_zZP2KFZH6_ejd;
		target.dje_zTMNVTKBP_ejd.dje_zL8ECETV7_ejd.dje_z8Y3G5D6C_ejd = flags;
	}

	public static void TakeActiveSlot(BindFlags flags, ref BindingTarget target)
	{
		target = new BindingTarget();
		long position = flags.dje_z3U5DGPB7THX56G2_ejd;
		if (afj.kwh(flags) < 0)
		{
			afj.kxp(flags);
		}
		target = flags.dje_z7FLU9TGH_ejd[position];
		flags.dje_zHUM3TXV54YFG6XA_ejd++;
		// Active slots are marked 1 and given a DocumentState, while blank slots are marked 0 and
		// given a ModelState.
		target.dje_zDHM6L8FMN9SYB3DDCZ76C_ejd = (dje_z386SCKGCRD9JLUZETQM9TWE4YDUELLZDE5M55WGB_ejd)1;
		target.dje_zTMNVTKBP_ejd.dje_z7FLU9TGH_ejd = new DocumentState();
		target.dje_zTMNVTKBP_ejd.dje_z7FLU9TGH_ejd.Version = target.dje_zZP2KFZH6_ejd;
		target.dje_zTMNVTKBP_ejd.dje_z7FLU9TGH_ejd.Trailer = flags;
	}
}
