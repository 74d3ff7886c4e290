/*
 * Holds one player title entry from a db_title record and round-trips it via RecordHelper. The
 * layout is an int Id, then the Type enum as an int, then the MultiLanguage and TitleColor
 * strings, in that order for both write and read.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PlayerTitleBase : PropertyBase
	{
		/// <summary>
		/// 【int】ID
		/// </summary>
		public int Id;		
		/// <summary>
		/// 【int】类型
		/// </summary>
		public PlayerTitleType Type;		
		/// <summary>
		/// 【string】多语言
		/// </summary>
		public string MultiLanguage;		
		/// <summary>
		/// 【string】称谓颜色
		/// </summary>
		public string TitleColor;		
		public PlayerTitleBase()
		{
		}
		public void FillByDb(db_base data)
		{
			// If data is not a db_title, dbInfo is null and the next line throws.
			db_title dbInfo = data as db_title;
			this.Id = dbInfo.Id;
			this.Type = dbInfo.Type;
			this.MultiLanguage = dbInfo.MultiLanguage;
			this.TitleColor = dbInfo.TitleColor;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Id);
			RecordHelper.WriteInt(stream,(int)this.Type);
			RecordHelper.WriteString(stream,this.MultiLanguage);
			RecordHelper.WriteString(stream,this.TitleColor);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Id = RecordHelper.ReadInt(stream);
			// The stored int is cast back to PlayerTitleType without checking that a matching
			// member exists.
			this.Type = (PlayerTitleType)RecordHelper.ReadInt(stream);
			this.MultiLanguage = RecordHelper.ReadString(stream);
			this.TitleColor = RecordHelper.ReadString(stream);
		}
	}
}
