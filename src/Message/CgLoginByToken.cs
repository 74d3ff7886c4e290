/*
 * Carries login data as message code 101: four strings (Token, PgId, Name, Version) followed by a
 * 32-bit Platform integer. WriteImpl writes them in exactly that order and ReadImpl reads them
 * back in the same order, so the two methods must be changed together.
 */
using System;
using Rudp;
using System.Text;


namespace Message
{
    public class CgLoginByToken : AbstractNetMessage
    {       
        public CgLoginByToken()
        {           
        }
        /// <summary>
        /// The parameter order matches the order WriteImpl uses, but the values are only stored
        /// here; nothing is checked or written until WriteImpl runs.
        /// </summary>
        public CgLoginByToken(string Token, string PgId, string Name, string Version, int Platform)
        {    
            this.Token = Token;           
            this.PgId = PgId;           
            this.Name = Name;           
            this.Version = Version;           
            this.Platform = Platform;
        }
        
        //Getter&Setters
        public string Token { get; set; }
        
        public string PgId { get; set; }
        
        public string Name { get; set; }
        
        public string Version { get; set; }
        
        public int Platform { get; set; }
        
        public override short Type
        {
            get
            {
                return 101;
            }
        }

        public override string TypeName
        {
            get
            {
                return "CG_LOGIN_BY_TOKEN";
            }
        }

        protected override AbstractMacro NewLocal(short type)
        {
			// Any type number ends in an ArgumentException, because this message defines no nested
			// macro types.
			throw new ArgumentException("local " + type + "'s class does not exist");
        }

        public override void WriteImpl(RudpBuffer buffer)
        {            
            MessageUtil.WriteString(buffer, Token);
                        
            // The four string writes sit next to each other and have the same type. Reordering any
            // of them would not cause an error on read, but it would put, for example, the Token
            // value into PgId.
            MessageUtil.WriteString(buffer, PgId);
                        
            MessageUtil.WriteString(buffer, Name);
                        
            MessageUtil.WriteString(buffer, Version);
                        
            MessageUtil.WriteInt32(buffer, Platform);            
        }
        public override void ReadImpl(RudpBuffer buffer)
        {           
			Token = MessageUtil.ReadString(buffer);
			         
			PgId = MessageUtil.ReadString(buffer);
			         
			Name = MessageUtil.ReadString(buffer);
			         
			Version = MessageUtil.ReadString(buffer);
			         
			// Platform comes last and is a 32-bit value, so it is read only after all four strings
			// have been consumed.
			Platform = MessageUtil.ReadInt32(buffer);			
        }

        public override bool Equals(System.Object obj)
        {
            CgLoginByToken other = obj as CgLoginByToken;
            if (other == null)
                return false;

            EqualsBuilder builder = new EqualsBuilder();
            return builder.IsEquals;
        }

        public override int GetHashCode()
        {
            HashCodeBuilder builder = new HashCodeBuilder();
            return builder.HashCode;
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            
            // Produces text like "CgLoginByToken [Token = t, PgId = p, Name = n, Version = v,
            // Platform = 2]"; a null string adds nothing after its "= ".
            str.Append("CgLoginByToken [");

            str.Append("Token = ");

            str.Append(Token);

            str.Append(", ");

            str.Append("PgId = ");

            str.Append(PgId);

            str.Append(", ");

            str.Append("Name = ");

            str.Append(Name);

            str.Append(", ");

            str.Append("Version = ");

            str.Append(Version);

            str.Append(", ");

            str.Append("Platform = ");

            str.Append(Platform);

            str.Append("]");

			return str.ToString();
        }
    }
}
