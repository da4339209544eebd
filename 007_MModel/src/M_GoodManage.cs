/*
 * Keeps an M_Goods together with the tick count taken when it was wrapped, so callers can check
 * its age.
 */
using System;

namespace M_Model
{
    public class M_GoodManage
    {
        public int Tick {get;private set;}
        public M_Goods M_goods { get; private set; }

        public M_GoodManage(M_Goods _M_goods)
        {
            this.Tick = Environment.TickCount;
            this.M_goods = _M_goods;
        }

        public bool IsExpired(int clearTick)
        {
            
            // True only when elapsed ticks strictly exceed clearTick: created at 1000, checked at
            // 1600 with limit 500 gives true.
            return Environment.TickCount - Tick > clearTick;
        }
    }
}
