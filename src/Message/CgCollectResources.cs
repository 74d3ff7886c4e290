/*
 * Network message with code 125 carrying a player id and an array of CollectResourceMacro entries.
 * WriteImpl writes PlayerId, then a count, then each macro through MessageUtil.WriteMacro.
 * ReadImpl reads the count and rebuilds the array from MessageUtil.ReadMacro. A count of -1 marks
 * a null array, so null and empty arrays survive a round trip as different values. Equals compares
 * PlayerId and then the arrays element by element through MacroArrayEquals.
 */
using System;
using System.Text;
using Rudp;

namespace Message
{
    public class CgCollectResources : AbstractNetMessage
    {
        public CgCollectResources()
        {
        }
        
        public CgCollectResources(long PlayerId,CollectResourceMacro[] CollectEntitys)
        {
            
            this.PlayerId = PlayerId;
            this.CollectEntitys = CollectEntitys;
        }

        
        public long PlayerId { get; set; } 
        /// <summary>
        /// May be null, empty or filled, and WriteImpl encodes each of the three differently.
        /// </summary>
        public CollectResourceMacro[] CollectEntitys { get; set; } 

        public override short Type
        {
            get
            {
                return 125;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_COLLECT_RESOURCES";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
            throw new System.ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {
            MessageUtil.WriteInt64(buffer, PlayerId);
            if (CollectEntitys == null)
            {
                // -1 stands for a null array, keeping it apart from an empty array, which writes
                // 0.
                MessageUtil.WriteInt32(buffer, -1);
            }
            else
            {
                MessageUtil.WriteInt32(buffer, CollectEntitys.Length);
                // Elements go out in array order, so ReadImpl restores each one at the same index.
                foreach (CollectResourceMacro macro in CollectEntitys)
                {
                    MessageUtil.WriteMacro(buffer, macro);
                }
            }
        }
        public override void ReadImpl(RudpBuffer buffer)
        {
            PlayerId = MessageUtil.ReadInt64(buffer);
            int CollectEntitysLen1 = MessageUtil.ReadInt32(buffer);
            // A negative count skips allocation and leaves CollectEntitys as it was, which is null
            // on a freshly constructed message. A count of 0 yields an empty array, and 3 reads
            // three macros.
            if (CollectEntitysLen1 >= 0)
            {
                CollectEntitys = new CollectResourceMacro[CollectEntitysLen1];
                for (int CollectEntitysIndex2 = 0; CollectEntitysIndex2 < CollectEntitysLen1; CollectEntitysIndex2++)
                {
                    // The cast throws InvalidCastException if ReadMacro returns a macro of another
                    // class. A null result passes through the cast unchanged.
                    CollectEntitys[CollectEntitysIndex2] = (CollectResourceMacro)MessageUtil.ReadMacro(buffer);
                }
            }
        }
        public override bool Equals(Object obj)
        {
            CgCollectResources o = obj as CgCollectResources;
            if (o == null)
            {
                return false;
            }
            bool eq = new EqualsBuilder().IsEquals
                && PlayerId == o.PlayerId
                && MacroArrayEquals(CollectEntitys, o.CollectEntitys);
            return eq;
        }
        /// <summary>
        /// Two nulls match and a single null does not, so null against an empty array gives false.
        /// Lengths must then agree, and each pair is compared with Object.Equals, which also treats
        /// two null elements as equal.
        /// </summary>
        private static bool MacroArrayEquals(CollectResourceMacro[] a, CollectResourceMacro[] b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (!Object.Equals(a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }
        public override int GetHashCode()
        {
            return new HashCodeBuilder().
                HashCode;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("CgCollectResources [");
            sb.Append("PlayerId = ");
            sb.Append(PlayerId);
            sb.Append(", ");
            sb.Append("CollectEntitys = ");
            sb.Append(CollectEntitys);
            sb.Append("]");
            return sb.ToString();
        }
    }
}
