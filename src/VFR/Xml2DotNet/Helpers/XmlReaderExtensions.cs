using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace RALRARIX.VFR.Xml2DotNet.Helpers
{
    /// <summary>
    /// Proudové čtení VFR XML po jednotlivých prvcích.
    /// </summary>
    public static class XmlReaderExtensions
    {
        /// <summary>
        /// Vrací postupně všechny elementy zadaného jména (např. "vf:Parcela") pod aktuálním uzlem readeru.
        /// Aktuální uzel (kontejner, i se stejným jménem jako jeho prvky) se nevrací, vf:Hlavicka čtená od začátku ano.
        /// </summary>
        /// <param name="reader">XML reader stojící na kontejneru, nebo ve stavu Initial</param>
        /// <param name="elementName">Kvalifikované jméno elementu</param>
        /// <returns>Elementy jako XElement</returns>
        public static IEnumerable<XElement> SimpleStreamAxis(this XmlReader reader, string elementName)
        {
            // Before the first Read, the reader has no depth, so -1 lets root-level elements
            // count. Otherwise iteration stays inside the current container.
            int depth = reader.ReadState == ReadState.Initial ? -1 : reader.Depth;
            // Moves past the container's start tag. For an empty container, this lands on a node
            // at the same depth or shallower, and the loop does not run.
            reader.Read();
            // Ends once the reader leaves the container's subtree or reaches the end of input.
            while (!reader.EOF && reader.ReadState == ReadState.Interactive && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == elementName)
                {
                    // ReadFrom nechává reader na dalším uzlu, další Read() by přeskočil sourozence
                    yield return (XElement)XNode.ReadFrom(reader);
                }
                else
                {
                    // Steps into non-matching elements, so matches nested at any depth are found.
                    // A matched element's own subtree is never searched for further matches.
                    reader.Read();
                }
            }
        }
    }
}
