/*
 * Describes one goods item and its merchant as plain settable properties; price and times are kept
 * as strings and only the count is an integer. Copy builds a new instance through the protected
 * constructor, Equ treats two items as the same by code alone, and ToString renders a short
 * tab-separated line.
 */
namespace M_Model
{
    public partial class M_Goods
    {
        #region 商品编号

        /// <summary>
        /// 商品编号
        /// </summary>
        public string goodsCode
        {
            set;
            get;
        }

        #endregion

        #region 商品名称

        /// <summary>
        /// 商品名称
        /// </summary>
        public string goodsName
        {
            set;
            get;
        }

        #endregion

        #region 商品价格

        /// <summary>
        /// 商品价格
        /// </summary>
        public string goodsPrice
        {
            set;
            get;
        }

        #endregion

        #region 商品数量

        /// <summary>
        /// 商品数量
        /// </summary>
        public int goodsCount
        {
            set;
            get;
        }

        #endregion

        #region 商户号

        /// <summary>
        /// 商户号
        /// </summary>
        public string merNo
        {
            set;
            get;
        }

        #endregion

        #region 商户简称

        /// <summary>
        /// 商户简称
        /// </summary>
        public string merName
        {
            set;
            get;
        }

        #endregion

        #region 创建时间

        /// <summary>
        /// 创建时间
        /// </summary>
        public string createTime
        {
            set;
            get;
        }

        #endregion

        #region 修改时间

        /// <summary>
        /// 修改时间
        /// </summary>
        public string updateTime
        {
            set;
            get;
        }

        #endregion

        #region 构造函数(无参)

        /// <summary>
        /// 构造函数(无参)
        /// </summary>
        public M_Goods()
        {
        }

        #endregion

        #region 构造函数(带参)

        /// <summary>
        /// 构造函数(带参)
        /// </summary>
        /// <param name="goodsCode">商品编号</param>
        /// <param name="goodsName">商品名称</param>
        /// <param name="goodsPrice">商品价格</param>
        /// <param name="merNo">商户号</param>
        /// <param name="merName">商户简称</param>
        /// <param name="createTime">创建时间</param>
        /// <param name="updateTime">修改时间</param>
        protected M_Goods(
            string goodsCode,
            string goodsName,
            string goodsPrice,
            string merNo,
            string merName,
            string createTime,
            string updateTime)
            : this(
                goodsCode,
                goodsName,
                goodsPrice,
                1,
                merNo,
                merName,
                createTime,
                updateTime)
        {
        }

        #endregion
        /// <summary>
        /// Builds a new instance from this item's seven string fields through the protected
        /// constructor, which chains on with a fixed 1 as its fourth argument; goodsCount is never
        /// read here, so a source whose count is 5 still yields a copy built with 1 in that
        /// position.
        /// </summary>
        public M_Goods Copy()
        {
            return new M_Goods(this.goodsCode,
                                this.goodsName,
                                this.goodsPrice,
                                this.merNo,
                                this.merName,
                                this.createTime,
                                this.updateTime);
        }


        public bool Equ(M_Goods goods)
        {
            // Identity rests on goodsCode alone, compared with string ==, which is ordinal and
            // case-sensitive; two items with code A1 but different names or prices are equal, two
            // null codes are equal, and a null goods argument throws NullReferenceException before
            // any comparison.
            if ( (this.goodsCode == goods.goodsCode))
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        #region ToString()

        /// <summary>
        /// ToString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The third field is always empty, so the line ends with a tab: code A1 and name Pen
            // give A1, tab, Pen, tab. A null code or name formats as an empty field.
            return string.Format("{0}	{1}	{2}", this.goodsCode, this.goodsName, "");
        }

        #endregion
    }
}
