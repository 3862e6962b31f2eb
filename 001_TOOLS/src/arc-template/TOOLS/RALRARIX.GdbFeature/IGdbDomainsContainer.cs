using System.Collections.Generic;

namespace RALRARIX.GdbFeature
{
    public interface IGdbDomainsContainer
    {
        List<GdbCodedValDomain> CodedValueDomains { get; set; }
    }
}
