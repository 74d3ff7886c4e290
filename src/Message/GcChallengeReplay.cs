/*
 * Sends a uid and an optional byte array of operation data as one network message. WriteImpl
 * writes the uid, then a length prefix, then the bytes one at a time. ReadImpl reverses those
 * steps and treats a length of -1 as a null array.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
	public class GcChallengeReplay : AbstractNetMessage
	{
		public GcChallengeReplay()
		{
		}

		public GcChallengeReplay(int Uid, byte[] OpData)
		{
			this.Uid = Uid;
			this.OpData = OpData;
		}

		public int Uid
		{
			get;
			set;
		}

		public byte[] OpData
		{
			get;
			set;
		}

		public override short Type
		{
			get
			{
				return 239;
			}
		}

		public override string TypeName
		{
			get
			{
				return "GC_CHALLENGE_REPLAY";
			}
		}
		protected override AbstractMacro NewLocal(short type)
		{
			switch ( type)
			{
				default: throw new System.ArgumentException("local " + type + "'s class does not exist");
			}
		}

		public override void WriteImpl(RudpBuffer buffer)
		{
			MessageUtil.WriteInt32(buffer,this.Uid);
			// A null array is written as length -1 so the reader can tell it apart from an empty
			// array, which is sent as length 0 with no bytes. For example, {7, 9} goes out as 2,
			// 7, 9 after the uid.
			if (this.OpData == null)
			{
				MessageUtil.WriteInt32(buffer,-1);
			} else 
			{
				MessageUtil.WriteInt32(buffer,this.OpData.Length);
				foreach (byte item in this.OpData)
				{
					MessageUtil.WriteByte(buffer,item);
				}
			}
		}

		public override void ReadImpl(RudpBuffer buffer)
		{
			Uid = MessageUtil.ReadInt32(buffer);
			int OpData_length = MessageUtil.ReadInt32(buffer);
			// A negative length skips allocation and leaves OpData as it was, which is null on a
			// freshly constructed message.
			if (OpData_length >= 0)
			{
				OpData = new byte [OpData_length];
				for ( int i = 0; i < OpData_length; i++)
				{
					OpData[i] = MessageUtil.ReadByte(buffer);
				}
			}
		}

		public override bool Equals(object obj)
		{
			GcChallengeReplay mObj = obj as GcChallengeReplay;
			if ( mObj == null ) {
				return false;
			}
			bool eq;
			eq = new EqualsBuilder()
				.IsEquals;
			return eq;
		}

		public override int GetHashCode()
		{
			HashCodeBuilder builder = new HashCodeBuilder();
			return builder.HashCode;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("GcChallengeReplay [");
			sb.Append( "Uid = ");
			sb.Append( this.Uid);
			sb.Append( ", ");
			sb.Append( "OpData = ");
			sb.Append( this.OpData);
			sb.Append("]");
			return sb.ToString();
		}
	}
}
