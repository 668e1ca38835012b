/*
 * XML root ATSCollisions: one TileInfo.CollisionType for each collision element.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("ATSCollisions")]
public class CollisionData {
	[XmlElement("collision")]
	public TileInfo.CollisionType[] collisions;
}
