/*
 * Empty PropertyAttribute used as a marker on serialised fields; it holds no data of its own.
 */
using UnityEngine;

public class SortingLayerIndexAttribute : PropertyAttribute
{
	public SortingLayerIndexAttribute()
	{
	}
}
