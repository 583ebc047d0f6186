/*
 * Delivery address row. Select_userID filters on isDefault, except when it is passed -1.
 */
namespace ZoomLa.Model
{
    public class M_UserRecei
    {
        /// <summary>
        /// ID is the key that Insert skips.
        /// </summary>
        public int ID { get; set; }
        public int UserID { get; set; }
        public string ReceivName { get; set; } = "";
        public string Provinces { get; set; } = "";
        public string Street { get; set; } = "";
        public string Zipcode { get; set; } = "";
        public string Email { get; set; } = "";
        public string phone { get; set; } = "";
        public string MobileNum { get; set; } = "";
        public int isDefault { get; set; }
    }
}
