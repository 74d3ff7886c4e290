/*
 * Builds the client-to-server messages for training, research, crystal spending, buildings and
 * adornings, each stamped with the static MapDataCollection.PlayerId. Most methods wrap their
 * arguments or the fields of a building directly. The training sync is the exception: it walks the
 * live building list of Level.Instance.PlayerRole and gathers per-barracks and per-camp state into
 * one CgSynchronousTrain. Enum arguments are cast to byte or int for the wire, so their numeric
 * values are part of the protocol.
 */
#region Using

using System.Collections.Generic;
using AutoGenerate.Type;

#endregion

namespace Message
{
    public class RecordMessageEncoder
    {
        #region 构造&析构

        public RecordMessageEncoder()
        {
        }
        #endregion

		#region event
		public enum CostCrystalsEventType
		{
			normal = 0, // 一般的消费元宝，例如建建筑物
			speedupBuilding,   // 由于某种原因,正在修建的建筑被元宝加速升级
			speedupTrain,      // 由于某种原因,正在修生产的兵被元宝加速生产
			speedupTech,        // 由于某种原因,正在生产的科技被元宝加速研发
			startupTech,     // 由于某种原因,开始一种新的科技研发
			AddHeroExp,
		}

        /// <summary>
        /// Only these explicit values reach the server, through the (int) cast in
        /// CreateAndFillCostCrystals; changing 8 changes what the server receives.
        /// </summary>
        public enum CostCrystalsType
        {
            none = 0,
            BuyEquipmentStorageCount = 8,
        }
        /// <summary>
        /// These values are sent as a byte, so 1 means finished by time and 2 means finished by
        /// paying crystals.
        /// </summary>
        public enum FinishBuildType
        {
            byTime = 1,
            costCrystals = 2,
        }
        public enum FinishTrainType
        {
            byTime = 1,
            costCrystals = 2,
        }
        public enum FinishResearchType
        {
            byTime = 1,
            costCrystals = 2,
        }
        #endregion

        #region function

        //Synchrono training-----train
        public AbstractNetMessage CreateAndFillFinishTrainMessage(int costCrystals, FinishTrainType finsighType)
        {
            if (Level.Instance.PlayerRole == null)
            {
                return null;
            }
            List<TroopProducingListMacro> waitlist = new List<TroopProducingListMacro>();
            List<TroopInfoMacro> statictroop = new List<TroopInfoMacro>();
            List<TroopUsedTimeMacro> usedtimemacrolist = new List<TroopUsedTimeMacro>();//一次累计的花费时间
            // Passing true for a crystal finish lets the training manager fill the waiting and
            // stationed troop lists for an instant finish; both lists are filled in place.
            Level.Instance.PlayerRole.trainingEventManager.GetSyncInfo(finsighType == FinishTrainType.costCrystals, waitlist, statictroop);
            List<BuildingBase> arr = Level.Instance.PlayerRole.BuildingList;
            List<RecordTroopProducingMacro> barrackmarco = new List<RecordTroopProducingMacro>();
            List<RecordTroopProducedMacro> campmacro = new List<RecordTroopProducedMacro>();
            foreach (BuildingBase build in arr )
            {
                // Buildings that are not yet created are skipped, so they add no barracks or camp
                // entries.
                if (!build.IsCreated())
                    continue;
                if (build is BuildingBarracks)
                {
                    BuildingBarracks tempbarck = build as BuildingBarracks;
                    RecordTroopProducingMacro macro = tempbarck.GetTroopProducingMacro();
                    barrackmarco.Add(macro);
                    // Each barracks adds its time used, keyed by its id, with the same index as
                    // its entry in barrackmarco.
                    usedtimemacrolist.Add(new TroopUsedTimeMacro(tempbarck.id,tempbarck.GetUsedTime()));
                }
                if (build is BuildingCamp)
                {
                    BuildingCamp tempcamp = build as BuildingCamp;
                    RecordTroopProducedMacro macro = tempcamp.GetTroopProducedMacro();
                    campmacro.Add(macro);
                }

            }
            // The arrays are sent in the order barracks, camps, waiting list, stationed troops,
            // used times; the message constructor expects this order.
            CgSynchronousTrain mes = new CgSynchronousTrain(MapDataCollection.PlayerId ,(byte) finsighType, costCrystals, barrackmarco.ToArray(),
                campmacro.ToArray(), waitlist.ToArray(), statictroop.ToArray(),usedtimemacrolist.ToArray());
            return mes;
        }
        /// <summary>
        /// The research timing fields are passed through unchanged; lastCheckedTime is taken as
        /// given and is not measured here.
        /// </summary>
        public AbstractNetMessage CreateAndFillStartResearchMessage(int leftTime, long lastCheckedTime
            , int upgradingTroopType)
        {

            return new CgStartReseach(MapDataCollection.PlayerId, leftTime, lastCheckedTime, upgradingTroopType);
        }
        /// <summary>
        /// The message carries only the player id; upgradingTroopType is not sent.
        /// </summary>
        public AbstractNetMessage CreateAndFillCancelResearchMessage(int upgradingTroopType)
        {
            return new CgCancelReseach(MapDataCollection.PlayerId);
        }
        public AbstractNetMessage CreateAndFillFinishResearchMessage(int crystalCosted, FinishResearchType finishType
            , int upgradingTroopType)
        {
            return new CgFinishReseach(MapDataCollection.PlayerId, (byte)finishType, crystalCosted, upgradingTroopType);
        }
        public AbstractNetMessage CreateAndFillCostCrystals(int costCrystals, CostCrystalsType costType)
        {
            return new CgCrystalCost(MapDataCollection.PlayerId, costCrystals, (int)costType);
        }
        public AbstractNetMessage CreateAndFillCreateBuildingMessage(BuildingBase build)
        {
            return new CgCreateBuilding(MapDataCollection.PlayerId, build.GetBuildingInfoMacro());
        }
        public AbstractNetMessage CreateAndFillRemoveBuildingMessage(BuildingBase build)
        {
            return new CgRemoveBuilding(MapDataCollection.PlayerId, build.id);
        }

        public AbstractNetMessage CreateAndFillStartUpgradeBuildingMessage(BuildingBase build)
        {
            // Sends the building's own timing fields, so they must be set on the building before
            // this is called.
            return new CgStartUpgradeBuilding(MapDataCollection.PlayerId, build.id, build.UpgradeNowTime,
                                              build.UpgradeStartTime, build.UpgradeEndTime);
        }
        public AbstractNetMessage CreateAndFillCancleUpgradeBuildingMessage(BuildingBase build)
        {
            // The cancel time is sampled when the message is built, not when it is sent.
            return new CgCancelUpgradeBuilding(MapDataCollection.PlayerId, build.id,TimerManager.GetSecondFromTodayDateTime());
        }
        public AbstractNetMessage CreateAndFillCreateAdorningMessage(AdorningBase adorning)
        {
            return new CgCreateAdorning(MapDataCollection.PlayerId, adorning.GetAdorningInfoMacro());
        }
        public AbstractNetMessage CreateAndFillRemoveAdorningMessage(AdorningBase adorning)
        {
            return new CgRemoveAdorning(MapDataCollection.PlayerId, adorning.id);
        }
        public AbstractNetMessage CreateAndFillFinishBuildOrUpgradeBuildingMessage(int uid, int costCrystals, FinishBuildType costType)
        {
            // The finish time is likewise sampled when the message is built; costType 2 marks a
            // crystal-paid finish.
            return new CgBuildOrUpgradeFinish(MapDataCollection.PlayerId, (byte)costType, costCrystals, uid,TimerManager.GetSecondFromTodayDateTime());
        }
		#endregion

	} // class RecordMessageEncoder
} // namespace Message
