/*
 * Data classes here override these two methods to write and read themselves on a MemoryStream.
 */
using System.IO;


namespace AutoGenerate.Data
{
	[System.Serializable]
	public abstract class PropertyBase
	{
		public abstract void Serialize(MemoryStream stream);
		public abstract void DeSerialize(MemoryStream stream);
	}
}
