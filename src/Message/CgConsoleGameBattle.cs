using System;
using System.Collections.Generic;

namespace Message
{
	public class CgConsoleGameBattle : AbstractNetMessage
	{
        //Auto Generate, Do NOT Edit.
        public CgConsoleGameBattle(){
        }

        public CgConsoleGameBattle(long PlayerId, bool Victory, int DamagePercentage, DropedTroopInfoMacro[] DropedTroopInfoList, DropedHeroInfoMacro DropedHeroInfo, int RobGold, int RobMana){
            this.PlayerId = PlayerId;
            this.Victory = Victory;
            this.DamagePercentage = DamagePercentage;
            this.DropedTroopInfoList = DropedTroopInfoList;
            this.DropedHeroInfo = DropedHeroInfo;
            this.RobGold = RobGold;
            this.RobMana = RobMana;
        }
        public long PlayerId{get;set;}

        public bool Victory{get;set;}

        public int DamagePercentage{get;set;}

        public DropedTroopInfoMacro[] DropedTroopInfoList{get;set;}

        public DropedHeroInfoMacro DropedHeroInfo{get;set;}

        public int RobGold{get;set;}

        public int RobMana{get;set;}

        public override short Type{
            get{ return 222; }
        }


        public override string TypeName{
            get{ return "CG_CONSOLE_GAME_BATTLE"; }
        }


        protected override AbstractMacro NewLocal(short type){

            throw new ArgumentException("local " + type + "'s class does not exist");

        }

        public override void WriteImpl(Rudp.RudpBuffer buffer){

            MessageUtil.WriteInt64(buffer, PlayerId);

            MessageUtil.WriteBool(buffer, Victory);

            MessageUtil.WriteInt32(buffer, DamagePercentage);

            if(DropedTroopInfoList == null){
                MessageUtil.WriteInt32(buffer, -1);
            }else{
                MessageUtil.WriteInt32(buffer, DropedTroopInfoList.Length);
                foreach(DropedTroopInfoMacro item in DropedTroopInfoList){

                    MessageUtil.WriteMacro(buffer, item);

                }

            }
            MessageUtil.WriteMacro(buffer, this.DropedHeroInfo);

            MessageUtil.WriteInt32(buffer, RobGold);

            MessageUtil.WriteInt32(buffer, RobMana);

        }

        public override void ReadImpl(Rudp.RudpBuffer buffer){

            PlayerId = MessageUtil.ReadInt64(buffer);
            Victory = MessageUtil.ReadBool(buffer);
            DamagePercentage = MessageUtil.ReadInt32(buffer);
            int length_DropedTroopInfoList = MessageUtil.ReadInt32(buffer);
            if(length_DropedTroopInfoList >= 0){
                var list_DropedTroopInfoList = new List<DropedTroopInfoMacro>();
                for(int i = 0; i < length_DropedTroopInfoList; i++){
                    list_DropedTroopInfoList.Add((DropedTroopInfoMacro) MessageUtil.ReadMacro(buffer));
                }
                DropedTroopInfoList = list_DropedTroopInfoList.ToArray();
            }
            this.DropedHeroInfo = (DropedHeroInfoMacro) MessageUtil.ReadMacro(buffer);
            RobGold = MessageUtil.ReadInt32(buffer);
            RobMana = MessageUtil.ReadInt32(buffer);


        }



        public override bool Equals(object obj) {
			var other = obj as CgConsoleGameBattle;
			if(other == null){
				return false;
			}
			return new EqualsBuilder()
				.IsEquals
				;
		}

		public override int GetHashCode() {
			return new HashCodeBuilder()
				.HashCode
				;
		}

		public override string ToString() {
			var builder = new System.Text.StringBuilder();
			builder.Append ("CgConsoleGameBattle [");
			builder.Append ("PlayerId = ");
			builder.Append (PlayerId);
			builder.Append (", ");
			builder.Append ("Victory = ");
			builder.Append (Victory);
			builder.Append (", ");
			builder.Append ("DamagePercentage = ");
			builder.Append (DamagePercentage);
			builder.Append (", ");
			builder.Append ("DropedTroopInfoList = ");
			builder.Append (DropedTroopInfoList);
			builder.Append (", ");
			builder.Append ("DropedHeroInfo = ");
			builder.Append (this.DropedHeroInfo);
			builder.Append (", ");
			builder.Append ("RobGold = ");
			builder.Append (RobGold);
			builder.Append (", ");
			builder.Append ("RobMana = ");
			builder.Append (RobMana);
			builder.Append ("]");
			return builder.ToString();
		}
    }
}
