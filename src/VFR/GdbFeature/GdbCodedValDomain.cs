/*
 * A named coded value domain: Name is fixed by the constructor, while Description and the
 * dictionary from integer code to description stay null until assigned.
 */
using System.Collections.Generic;

namespace RALRARIX.VFR.GdbFeature
{
    public class GdbCodedValDomain
    {
        public string Name { get; private set; }
        public string Description { get; set; }
        public Dictionary<int,string> CodesDescriptions { get; set; }

        public GdbCodedValDomain(string domainName)
        {
            Name = domainName;
        }
    }
}
