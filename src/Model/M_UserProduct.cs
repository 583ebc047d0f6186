/*
 * Product row model for UserProduct. ToModel reads it and UpdatePro writes it back whole, so a
 * model edited without being loaded first writes defaults over stored values.
 */
using System;

namespace ZoomLa.Model
{
    public class M_UserProduct
    {
        public int ID { get; set; }
        public string Proname { get; set; } = "";
        public int Nodeid { get; set; }
        public int ModelID { get; set; }
        public string ProUnit { get; set; } = "";
        public string Thumbnails { get; set; } = "";
        public int ProClass { get; set; }
        public int Sales { get; set; }
        public int Stock { get; set; }
        public int Allowed { get; set; }
        public int JisuanFs { get; set; }
        public int Quota { get; set; }
        public int DownQuota { get; set; }
        public double ShiPrice { get; set; }
        public double LinPrice { get; set; }
        public int Rateset { get; set; }
        /// <summary>
        /// Rate and the Colonel money fields are decimal while prices are double; ToModel converts
        /// each with Convert.ChangeType.
        /// </summary>
        public decimal Rate { get; set; }
        public int Wholesales { get; set; }
        public int Wholesaleone { get; set; }
        public string Wholesalesinfo { get; set; } = "";
        public string FestPeriod { get; set; } = "";
        public double FestlPrice { get; set; }
        public int bookDay { get; set; }
        public double BookPrice { get; set; }
        public string UserPrice { get; set; } = "";
        public int UserType { get; set; }
        public int Colonel { get; set; }
        public decimal ColonelMoney { get; set; }
        public decimal CautionMoney { get; set; }
        public int ColonelNum { get; set; }
        public int ColonelNowNum { get; set; }
        public int ColoneState { get; set; }
        /// <summary>
        /// ColonelTime defaults to creation time, so a product built from scratch carries the
        /// current time.
        /// </summary>
        public DateTime ColonelTime { get; set; } = DateTime.Now;
    }
}
