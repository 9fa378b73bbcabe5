/*
 * XML form of a level, with a root named TilesCollection that holds a Tiles array of Tile
 * elements. One constructor flattens a two-dimensional tile array into the list, and LoadFromText
 * parses such XML back into a container.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Framework
{
    [XmlRoot("TilesCollection")]
    public class SerializedTileContainer
    {
        [XmlArray("Tiles"), XmlArrayItem("Tile")]
        public List<SerializedTile> serializedTiles;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; the list stays null until
        /// deserialization fills it.
        /// </summary>
        public SerializedTileContainer()
        {
        }

        /// <summary>
        /// Set all the tiles into an XML
        /// </summary>
        /// <param name="level">A two dimensional array of tiles</param>
        public SerializedTileContainer(AbstractTile[,] level)
        {
            serializedTiles = new List<SerializedTile>();

            // foreach over a 2D array visits every cell with the last index changing fastest; each
            // tile's own grid coordinates are stored, so list order is not needed to place tiles.
            foreach (AbstractTile tiles in level)
            {
                serializedTiles.Add(new SerializedTile((int)tiles.GetTileType(), tiles.GetPositionOnGridX(), tiles.GetPositionOnGridY()));
            }
        }

        public static SerializedTileContainer LoadFromText(string text)
        {
            var serializer = new XmlSerializer(typeof(SerializedTileContainer));
            // A null resolver stops the reader from fetching external entities or DTDs referenced
            // by the text.
            var settings = new XmlReaderSettings { XmlResolver = null };

            using (XmlReader reader = XmlReader.Create(new StringReader(text), settings))
            {
                // Yields null if the result is not this type; malformed XML makes Deserialize
                // throw.
                return serializer.Deserialize(reader) as SerializedTileContainer;
            }
        }
    }
}
