/*
 * Gives the whole program one SysDomainsContainer, built empty on the first read of Instance,
 * whose CodedValueDomains list is shared by every caller and can be filled or replaced through its
 * public setter.
 */
using RALRARIX.VFR.GdbFeature;
using System.Collections.Generic;

namespace RALRARIX.DotNet2Esri.SystemFeatures
{
    /// <summary>
    /// Kontejner domen systemovych trid. Singleton
    /// </summary>
    public sealed class SysDomainsContainer : IGdbDomainsContainer
    {
        private static SysDomainsContainer instance = null;
        public List<GdbCodedValDomain> CodedValueDomains { get; set; }

        /// <summary>
        /// Private, so Instance is the only way to get one.
        /// </summary>
        private SysDomainsContainer()
        {
            this.CodedValueDomains = new List<GdbCodedValDomain>();
        }

        public static SysDomainsContainer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SysDomainsContainer();
                }
                return instance;
            }
        }
    }
}
