/*
 * Holds one help entry, an int id with a title and a description string. The entry is copied from
 * a help row and written to or read from a MemoryStream as an int followed by two strings.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class OptionHelp : PropertyBase
	{
									public int id;
										public string title;
										public string description;
										
        public OptionHelp()
		{
									}

        public void FillByDb(db_base data)
		{
			// The argument must be a help instance, or db_data is null and the id read throws.
			var db_data = data as help;
			
													id = db_data.id;
										title = db_data.title;
										description = db_data.description;
										}

        public override void Serialize(MemoryStream stream)
        {
												RecordHelper.WriteInt(stream, id);
            RecordHelper.WriteString(stream, title);
            RecordHelper.WriteString(stream, description);
				}

        public override void DeSerialize(MemoryStream stream)
        {
						// Reads id, title, description in the order Serialize writes them.
						id = RecordHelper.ReadInt(stream);
            title = RecordHelper.ReadString(stream);
            description = RecordHelper.ReadString(stream);
				}
    }
}
