namespace ZoomLa.Model
{
    public class M_Label
    {
        public int LabelID { get; set; }
        public string LabelName { get; set; } = "";
        public string Content { get; set; } = "";
    }
}
