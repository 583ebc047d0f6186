namespace ZoomLa.Model
{
    public class M_Uinfo
    {
        public int UserID { get; set; }
        public string Mobile { get; set; } = "";
    }
}
