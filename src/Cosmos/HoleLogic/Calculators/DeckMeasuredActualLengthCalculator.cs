namespace Cosmos.HoleLogic.Calculators
{
    /// <summary>
    /// 甲板实测实际进尺计算器
    /// </summary>
    public class DeckMeasuredActualLengthCalculator
    {
        /// <summary>
        /// 执行计算
        /// </summary>
        /// <param name="horizon">目测位置</param>
        /// <param name="length">岩心长度</param>
        /// <param name="loadedNotMeasuredLength">已装入内管但未测量长度</param>
        /// <param name="notLoaded">未装入内管标识</param>
        /// <param name="isInferred">输出 isInferred</param>
        /// <returns>返回甲板实测实际进尺数</returns>
        public virtual decimal? Calculate(out bool isInferred, decimal? horizon = null, decimal? length = null, decimal? loadedNotMeasuredLength = null, bool? notLoaded = null)
        {
            //初始化是否推导为 false
            isInferred = false;

            //如果未装入内管标识为真，直接返回 0
            if (notLoaded == true)
            {
                // A not-loaded run returns 0 with isInferred left false.
                return 0;
            }

            //如果已装入内管但未测量长度不为空，直接返回已装入内管但未测量长度
            if (loadedNotMeasuredLength != null)
            {
                isInferred = true;
                // Only reached when notLoaded is not true, so a not-loaded flag outranks a
                // recorded loaded length. The value is passed through unchanged and flagged as
                // inferred.
                return loadedNotMeasuredLength;
            }

            //如果岩心长度不为空且目测位置为0，返回岩心长度
            if (length != null && horizon == 0)
            {
                // Core length counts only when horizon is exactly 0. A null horizon, a nonzero
                // horizon or a null length falls through to null, not 0.
                return length;
            }

            //初始化结果为空
            decimal? result = null;

            //返回结果
            return result;
        }
    }
}
