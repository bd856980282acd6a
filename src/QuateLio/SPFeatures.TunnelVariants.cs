namespace QuateLio
{
    public partial class SPFeatures
    {
        /// <summary>
        /// True for the tunnelling variants (T, T Premier, T Professional).
        /// </summary>
        public static bool IsTunnels
        {
            get { return Instance._SPVariant == SPVariant.T || Instance._SPVariant == SPVariant.TPremier || Instance._SPVariant == SPVariant.TProfessional; }
        }

        /// <summary>
        /// Advanced tunnel design (custom end planes) comes with T Premier and T Professional.
        /// </summary>
        public static bool T2AdvancedDesign
        {
            get { return Instance._SPVariant == SPVariant.TPremier || Instance._SPVariant == SPVariant.TProfessional; }
        }
    }
}
