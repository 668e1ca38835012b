/*
 * XML-serialisable autotile description under the root ATSAutotile: a name, texture width and
 * height, and a list of Tile entries.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


[XmlRoot("ATSAutotile")]
public class AutoTile {
	[XmlElement("name")]
	public string autoTileName;
	[XmlElement("textureWidth")]
	public int textureWidth;
	[XmlElement("textureHeight")]
	public int textureHeight;
	[XmlElement("tile")]
	public List<Tile> autoTileData = new List<Tile>();
}
