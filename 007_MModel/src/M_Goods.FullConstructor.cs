/*
 * Adds a constructor to the partial M_Goods class that copies its eight arguments unchanged into
 * the same-named members. Price and timestamps arrive as strings and are neither parsed nor
 * checked.
 */
namespace M_Model
{
    public partial class M_Goods
    {
        /// <summary>
        /// 构造函数(带参)
        /// </summary>
        public M_Goods(string goodsCode, string goodsName, string goodsPrice, int goodsCount, string merNo, string merName, string createTime, string updateTime)
        {
            this.goodsCode = goodsCode;
            this.goodsName = goodsName;
            this.goodsPrice = goodsPrice;
            this.goodsCount = goodsCount;
            this.merNo = merNo;
            this.merName = merName;
            this.createTime = createTime;
            this.updateTime = updateTime;
        }
    }
}
