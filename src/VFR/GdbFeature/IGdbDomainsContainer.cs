using System.Collections.Generic;

namespace RALRARIX.VFR.GdbFeature
{
    /// <summary>
    /// Rozhraní pro třídu, uchovávající seznam číselníků.
    /// </summary>
    public interface IGdbDomainsContainer
    {
        /// <summary>
        /// The setter is part of the contract, so the whole list can be replaced, not only its
        /// contents.
        /// </summary>
        List<GdbCodedValDomain> CodedValueDomains { get; set; }
    }
}
