/*
 * Static UpdateFromMessage reads a record's uid and recordType into locals.
 */
using Record;

public class MapChangesetExerciser
{
	public MapChangesetExerciser()
	{
	}

    public static void UpdateFromMessage(RecordBase rcd)
    {
        int uid = rcd.uid;
        RecordType type = rcd.recordType;
    }
}
