using System;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Class used within 'RMSubstitute' to store the details of a product substitution 
    /// for use by User Snippets (which may want to use mapped substitutes) 
    /// </summary>
    public class RMProductSubstitution
    {
        /// <summary>
        /// The original product name (set by the user)
        /// </summary>
        public string OldProductName { get; set; }

        /// <summary>
        /// The mapped product name
        /// </summary>
        public string NewProductName { get; set; }

        /// <summary>
        /// The original product GRID (set by the user)
        /// </summary>
        public string OldProductGRID { get; set; }

        /// <summary>
        /// The mapped product GRID
        /// </summary>
        public string NewProductGRID { get; set; }

        /// <summary>
        /// The BaseResource object which was previously defined (by RMConfiguration.DefineProducts) - before (optionally) being mapped
        /// </summary>
        public BaseResource OldResource { get; set; }

        /// <summary>
        /// The optional msc BaseResource which was previously defined (by RMConfiguration.DefineProducts) - before (optionally) being mapped
        /// </summary>
        public BaseResource OldMscResource { get; set; }

        /// <summary>
        /// The resource type. Note this is NOT the same as the BaseResource.ResourceType property
        /// </summary>
        public RMSubstitutionResource ResourceType { get; set; }


        /// <summary>
        /// Used to replace an existing product grid with the mapped grid (if the mapped grid is not set then it leaves the original input value intact)
        /// </summary>
        /// <param name="grid">product GRID to be tested for substitution</param>
        public void SwapGRID(ref string grid)
        {
            // in case you need to find the substituted product GRID 
            if (grid == OldProductGRID && !String.IsNullOrEmpty(NewProductGRID))
            {
                // Substitution applies only on an exact, case-sensitive match with the old GRID
                // and a non-empty new GRID; otherwise the caller's value is left unchanged.
                grid = NewProductGRID;
            }
        }
    }
}
