/*
 * One product line in a cart. CartID is the value that GetCartProCartID and UpCartProorcode filter
 * on.
 */
using System;

namespace ZoomLa.Model
{
    public class M_UserCartPro
    {
        public int id { get; set; }
        public int CartID { get; set; }
        public int ProID { get; set; }
        public string Proname { get; set; } = "";
        public string Danwei { get; set; } = "";
        public int Pronum { get; set; }
        public double Shijia { get; set; }
        /// <summary>
        /// AllMoney is stored as given; nothing here computes it from Pronum and Shijia.
        /// </summary>
        public double AllMoney { get; set; }
        public string Username { get; set; } = "";
        public DateTime Addtime { get; set; } = DateTime.Now;
    }
}
