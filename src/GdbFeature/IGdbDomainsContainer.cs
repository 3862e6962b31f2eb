/*
 * Exposes a settable list of coded value domains, each of which maps integer codes to
 * descriptions.
 */
using System.Collections.Generic;
using RALRARIX.VFR.GdbFeature;

namespace RALRARIX.GdbFeature
{
    public interface IGdbDomainsContainer
    {
        List<GdbCodedValDomain> CodedValueDomains { get; set; }
    }
}
