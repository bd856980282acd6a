namespace QuateLio
{
	/// <summary>
	/// Summary description for MDLMk1Type.
	/// </summary>
	class MDLMk1Type : MDLMK3Type
	{

		public MDLMk1Type(IMainForm mainForm)
			: base(mainForm)
		{
			_Name = "Quarryman MK1";
			_DevType = "MDLMK1";
			// Only the baud rate differs from the MK3 settings.
			_Baud = 1200;
		}
	}
}
