namespace MelnoRel.Replays
{
    /// <summary>
    /// 随机数生成器
    /// 为支持战斗回放，所有随机数必须通过此类生成
    /// </summary>
    internal class Random
    {
        /// <summary>
        /// 每场战斗都不一样
        /// </summary>
        private static int _randomSeed = 0;

        /// <summary>
        /// 否则随机数将不可控
        /// </summary>
        private static System.Random random = new System.Random();

        /// <summary>
        /// True only while a replay is playing back its stored seed.
        /// </summary>
        private static bool _readMode;

        /// <summary>
        /// 每场战斗开始时调用
        /// </summary>
        public static void Reset(bool readMode, int seed)
        {
            // In a live battle the seed argument is ignored and a fresh one in [0, 1000000] is
            // drawn. GetSeed then returns it for saving.
            _readMode = readMode;
            if (!_readMode)
            {
                // 不是回放！
                seed = (int)(UnityEngine.Random.value * 1000000);
            }

            _randomSeed = seed;
            random = new System.Random(_randomSeed);
        }

        /// <summary>
        /// 战斗开始时获取随机数种子
        /// </summary>
        /// <returns></returns>
        public static int GetSeed()
        {
            return _randomSeed;
        }

        /// <summary>
        /// 替代 Unity3D 的 Random.Range 使用
        /// </summary>
        public static float Range(float min, float max)
        {
            // There are only 100 steps. Range(0, 10) returns 0.0 to 9.9 in steps of 0.1 and never
            // reaches max.
            int next = random.Next(0, 100);
            float percent = next / 100f;
            return min + (max - min) * percent;
        }

        /// <summary>
        /// 范围 [0, 1)，替代 Unity3D 的 Random.value 使用
        /// </summary>
        public static float value
        {
            get
            {
                // Values go from 0.00 to 0.99 in steps of 0.01.
                int next = random.Next(0, 100);
                return next / 100f;
            }
        }
    }
}
