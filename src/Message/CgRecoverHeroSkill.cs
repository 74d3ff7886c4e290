/*
 * Carries a player id and an array of hero-skill macros as the message with code 107 and name
 * CG_RECOVER_HERO_SKILL. The array is length-prefixed: WriteImpl writes an Int32 count, or -1 for
 * a null array, followed by each element through MessageUtil.WriteMacro. ReadImpl reads the count
 * and decodes that many macros into a list, which it then turns into an array.
 */
using System;
using Socket = System.Net.Sockets.Socket;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
namespace Message
{
	public class CgRecoverHeroSkill : AbstractNetMessage
	{
	    /// <summary>
	    /// HeroSkillInfoArray starts null, and it stays null if ReadImpl later reads a negative
	    /// count.
	    /// </summary>
	    public CgRecoverHeroSkill()
	    {
	    }
	    
	    public CgRecoverHeroSkill(long PlayerId, RecoverHeroSkillMacro[] HeroSkillInfoArray)
	    {
			this.PlayerId = PlayerId;
			this.HeroSkillInfoArray = HeroSkillInfoArray;
	    }
	    
	    public long PlayerId
	    {
	        get;
	        set;
	    }
	    
	    public RecoverHeroSkillMacro[] HeroSkillInfoArray
	    {
	        get;
	        set;
	    }
	    
	    public override short Type
	    {
	        get
	        {
	            return 107;
	        }
	    }
	
	    public override string TypeName
	    {
	        get
	        {
	            return "CG_RECOVER_HERO_SKILL";
	        }
	    }
	
	    protected override AbstractMacro NewLocal(short type)
	    {
	        throw new ArgumentException("local " + type + "'s class does not exist");
	    }
	
	    public override void WriteImpl(Rudp.RudpBuffer buffer)
	    {
	        MessageUtil.WriteInt64(buffer, PlayerId);

			// The sentinel -1 lets the reader tell a null array apart from an empty one, which is
			// written as 0.
			if (HeroSkillInfoArray == null)
			{
				MessageUtil.WriteInt32(buffer, -1);
			}
			else
			{
				// For a two-element array, the buffer receives the count 2 followed by two macros,
				// one after the other.
				MessageUtil.WriteInt32(buffer, HeroSkillInfoArray.Length);
				foreach (RecoverHeroSkillMacro ele in HeroSkillInfoArray)
				{
		        	MessageUtil.WriteMacro(buffer, ele);
				}
			}
	    }
	
	    public override void ReadImpl(Rudp.RudpBuffer buffer)
	    {
			PlayerId = MessageUtil.ReadInt64(buffer);

			// The count must be read before any element, because it decides how many ReadMacro
			// calls follow.
			int HeroSkillInfoArrayLength = MessageUtil.ReadInt32(buffer);
			// A negative count skips this block and leaves HeroSkillInfoArray unchanged, while 0
			// produces an empty array.
			if (HeroSkillInfoArrayLength >= 0)
			{
				System.Collections.Generic.List<RecoverHeroSkillMacro> HeroSkillInfoList = new System.Collections.Generic.List<RecoverHeroSkillMacro>();
				for (int i = 0; i < HeroSkillInfoArrayLength; i++)
				{
					// Each element is cast individually, so a mismatched macro type throws
					// InvalidCastException partway through the loop.
					HeroSkillInfoList.Add((RecoverHeroSkillMacro)MessageUtil.ReadMacro(buffer));
				}
				HeroSkillInfoArray = HeroSkillInfoList.ToArray();
			}
			
	    }
	
		public override bool Equals(Object obj)
		{
			// The as-cast yields null for null or another type, so the method returns false.
			CgRecoverHeroSkill other = obj as CgRecoverHeroSkill;
	
			if (other == null)
				return false;
	
			return new EqualsBuilder()
					.IsEquals;
		}
	
		public override int GetHashCode()
		{
			return new HashCodeBuilder ()
				.HashCode;
		}
	
		public override String ToString()
		{
			return new System.Text.StringBuilder ()
				.Append ("CgRecoverHeroSkill [")
				.Append ("PlayerId = ")
				.Append (PlayerId)
				.Append (", ")
				.Append ("HeroSkillInfoArray = ")
				.Append (HeroSkillInfoArray)
				.Append ("]")
				.ToString ();
		}
	
	}
}
