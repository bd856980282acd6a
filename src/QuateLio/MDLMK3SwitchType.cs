using System.IO.Ports;

namespace QuateLio
{
	/// <summary>
	/// Summary description for MDLMK3SwitchType.
	/// </summary>
	class MDLMK3SwitchType : MDLMK3Type
	{
		public MDLMK3SwitchType(IMainForm mainForm)
			: base(mainForm)
		{
			_Name = "Quarryman MK3";
			_DevType = "MDLMK3RC";
		}


		/// <summary>
		/// Each 7-character block starting with 'R' is moved after the 12 characters that follow
		/// it, e.g. "R123456ABCDEFGHIJKL" becomes "ABCDEFGHIJKLR123456". An 'R' with fewer than 19
		/// characters from it onward is copied as it came.
		/// </summary>
		public override void PostProcess(ref string incomingData)
		{
			char[] spacebuf = new char[7];
			string sout = "";

			for (int i = 0; i < incomingData.Length; i++)
			{
				if (incomingData[i] == 'R' && i + 19 <= incomingData.Length)
				{
					int j = 0;
					while (j < 7)
					{
						spacebuf[j] = incomingData[i];
						j++;
						i++;
					}

					int k = 0;
					while (k < 12)
					{
						sout += incomingData[i].ToString();
						k++;
						i++;
					}
					for (int l = 0; l < 7; l++)
					{
						sout += spacebuf[l].ToString();
					}
					// Step back one so the loop increment lands on the first character after the
					// moved block.
					i--;
				}
				else
				{
					sout += incomingData[i].ToString();
				}
			}

			incomingData = sout;
		}
	}
}
