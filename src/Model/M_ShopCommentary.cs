/*
 * Comment row model for ShopCommentary. Strings start empty and Addtime starts at creation time,
 * so a new model only needs the fields the caller sets before B_ShopCommentary inserts it.
 */
using System;

namespace ZoomLa.Model
{
    public class M_ShopCommentary
    {
        /// <summary>
        /// ID is the key that SqlHelper.Insert leaves out.
        /// </summary>
        public int ID { get; set; }
        public int Storeid { get; set; }
        public int Proid { get; set; }
        public string ProName { get; set; } = "";
        public int CUserid { get; set; }
        public int COrderid { get; set; }
        public int ComType { get; set; }
        public int Comid { get; set; }
        public string ComUser { get; set; } = "";
        public string Comtitle { get; set; } = "";
        public string ComContent { get; set; } = "";
        public int ComOption { get; set; }
        public bool Istopic { get; set; }
        public bool Istrue { get; set; }
        public string Putip { get; set; } = "";
        public DateTime Addtime { get; set; } = DateTime.Now;
    }
}
