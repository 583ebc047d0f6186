/*
 * Bid or group-buy row. It has no ID property, so SqlHelper.Insert writes all six properties, with
 * AddTime defaulting to creation time.
 */
using System;

namespace ZoomLa.Model
{
    public class M_ShopCompete
    {
        public int ProID { get; set; }
        public int UserID { get; set; }
        public double PMoney { get; set; }
        public int ShopNum { get; set; }
        public int ShopType { get; set; }
        public DateTime AddTime { get; set; } = DateTime.Now;
    }
}
