/*
 * Cart row model for UserCart. id is the key that Insert skips and Update matches on.
 */
using System;

namespace ZoomLa.Model
{
    public class M_UserCart
    {
        public int id { get; set; }
        public string Cartid { get; set; } = "";
        public int Userid { get; set; }
        public string Username { get; set; } = "";
        public double AllMoney { get; set; }
        public int Pronum { get; set; }
        public string Getip { get; set; } = "";
        /// <summary>
        /// Both times default to the moment the model is created unless they are set.
        /// </summary>
        public DateTime Addtime { get; set; } = DateTime.Now;
        public DateTime ColonelTime { get; set; } = DateTime.Now;
    }
}
