/*
 * Label model. ToModel fills Content from the column of the same name; otherwise it stays empty.
 */
namespace ZoomLa.Model
{
    public class M_Label
    {
        public string Content { get; set; } = "";
    }
}
