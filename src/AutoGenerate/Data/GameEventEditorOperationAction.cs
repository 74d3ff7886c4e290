/*
 * Holds one guided operation step for the event editor: tip button, arrow, camera framing, tip
 * position, completion condition, build position and delay. FillByDb copies a db_OperationAction
 * record field by field. Serialize writes the values in one fixed order, with enums as Int32 and
 * each of the three float arrays as a 16-bit count followed by its floats. DeSerialize reads them
 * back in that order, so both methods must be kept in step whenever a field is added or moved.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GameEventEditorOperationAction : PropertyBase
    {
        /// <summary>
        /// 行为类型
        /// </summary>
        public Int32 ActionType;
        /// <summary>
        /// 游戏运行状态
        /// </summary>
        public GameRuningStateType GameRuningState;
        /// <summary>
        /// 提示按钮
        /// </summary>
        public TipButtonType TipButton;
        /// <summary>
        /// 箭头类型
        /// </summary>
        public ArrowType TipArrowType;
        /// <summary>
        /// 箭头位置
        /// </summary>
        public AnchorPoint TipArrowPostion;
        /// <summary>
        /// 是否包括相机
        /// </summary>
        public Boolean IsContainCamera;
        /// <summary>
        /// 相机朝向位置
        /// </summary>
        public Single[] CameraLookPostion;
        /// <summary>
        /// 镜头缩放比例
        /// </summary>
        public Single CameraSale;
        /// <summary>
        /// 提示位置
        /// </summary>
        public Single[] TipPostion;
        /// <summary>
        /// 完成条件
        /// </summary>
        public CompleteConditionsType CompleteConditions;
        /// <summary>
        /// 条件数量
        /// </summary>
        public Int32 ConditionsNumber;
        /// <summary>
        /// 建造台位置
        /// </summary>
        public Single[] BuildingCreatPos;
        /// <summary>
        /// 延迟时间数量
        /// </summary>
        public Single DelayTimeNumber;

        public GameEventEditorOperationAction()
        {
        }

        /// <summary>
        /// The argument must be a db_OperationAction. The as cast gives null for any other type,
        /// and the first field read throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_OperationAction;
            ActionType = dbInfo.ActionType;
            GameRuningState = dbInfo.GameRuningState;
            TipButton = dbInfo.TipButton;
            TipArrowType = dbInfo.TipArrowType;
            TipArrowPostion = dbInfo.TipArrowPostion;
            IsContainCamera = dbInfo.IsContainCamera;
            CameraLookPostion = dbInfo.CameraLookPostion;
            CameraSale = dbInfo.CameraSale;
            TipPostion = dbInfo.TipPostion;
            CompleteConditions = dbInfo.CompleteConditions;
            ConditionsNumber = dbInfo.ConditionsNumber;
            BuildingCreatPos = dbInfo.BuildingCreatPos;
            DelayTimeNumber = dbInfo.DelayTimeNumber;
        }

        /// <summary>
        /// All three arrays must be non-null, and each must hold at most 32767 elements so that its
        /// count survives the cast to Int16.
        /// </summary>
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, ActionType);
            RecordHelper.WriteInt(stream, (Int32)GameRuningState);
            RecordHelper.WriteInt(stream, (Int32)TipButton);
            RecordHelper.WriteInt(stream, (Int32)TipArrowType);
            // TipArrowPostion is an AnchorPoint enum, so it travels as one Int32 rather than as
            // coordinates.
            RecordHelper.WriteInt(stream, (Int32)TipArrowPostion);
            // The flag does not decide what follows it. CameraLookPostion and CameraSale are
            // written whatever its value.
            RecordHelper.WriteBool(stream, IsContainCamera);
            // Example: CameraLookPostion {1, 2, 3} goes out as count 3 followed by 1, 2 and 3.
            // DeSerialize then allocates a three-element array and fills it.
            RecordHelper.WriteShort(stream, (Int16)CameraLookPostion.Length);
            for (int i = 0; i < CameraLookPostion.Length; i++)
            {
                RecordHelper.WriteFloat(stream, CameraLookPostion[i]);
            }
            // CameraSale is a lone float between two arrays. Moving it on one side only would make
            // the reader misread the TipPostion count.
            RecordHelper.WriteFloat(stream, CameraSale);
            RecordHelper.WriteShort(stream, (Int16)TipPostion.Length);
            for (int i = 0; i < TipPostion.Length; i++)
            {
                RecordHelper.WriteFloat(stream, TipPostion[i]);
            }
            RecordHelper.WriteInt(stream, (Int32)CompleteConditions);
            RecordHelper.WriteInt(stream, ConditionsNumber);
            RecordHelper.WriteShort(stream, (Int16)BuildingCreatPos.Length);
            for (int i = 0; i < BuildingCreatPos.Length; i++)
            {
                RecordHelper.WriteFloat(stream, BuildingCreatPos[i]);
            }
            // DelayTimeNumber is a float, not an Int32, and is the last value in the record.
            RecordHelper.WriteFloat(stream, DelayTimeNumber);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            ActionType = RecordHelper.ReadInt(stream);
            GameRuningState = (GameRuningStateType)RecordHelper.ReadInt(stream);
            TipButton = (TipButtonType)RecordHelper.ReadInt(stream);
            TipArrowType = (ArrowType)RecordHelper.ReadInt(stream);
            TipArrowPostion = (AnchorPoint)RecordHelper.ReadInt(stream);
            IsContainCamera = RecordHelper.ReadBool(stream);
            // count is shared by the three array reads and is reassigned from the stream before
            // each allocation.
            int count = RecordHelper.ReadShort(stream);
            CameraLookPostion = new Single[count];
            for (int i = 0; i < count; i++)
            {
                CameraLookPostion[i] = RecordHelper.ReadFloat(stream);
            }
            CameraSale = RecordHelper.ReadFloat(stream);
            count = RecordHelper.ReadShort(stream);
            TipPostion = new Single[count];
            for (int i = 0; i < count; i++)
            {
                TipPostion[i] = RecordHelper.ReadFloat(stream);
            }
            // The stored Int32 is cast without a range check, so numbers outside the enum's named
            // members load without error.
            CompleteConditions = (CompleteConditionsType)RecordHelper.ReadInt(stream);
            ConditionsNumber = RecordHelper.ReadInt(stream);
            count = RecordHelper.ReadShort(stream);
            BuildingCreatPos = new Single[count];
            for (int i = 0; i < count; i++)
            {
                BuildingCreatPos[i] = RecordHelper.ReadFloat(stream);
            }
            DelayTimeNumber = RecordHelper.ReadFloat(stream);
        }
    }
}
