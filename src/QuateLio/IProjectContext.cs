/*
 * Holds project settings: whether country resources are used, the country code, the site identity
 * and a replaceable list of exclusions.
 */
using System;
using System.Collections.Generic;

namespace QuateLio
{
    public interface IProjectContext
    {
        bool UseCountryResources
        {
            get;
            set;
        }

        string CountryCode
        {
            get;
            set;
        }

        Guid? SiteId
        {
            get;
        }

        string SiteName
        {
            get;
        }

        List<string> ExclusionList
        {
            get;
            set;
        }
    }
}
