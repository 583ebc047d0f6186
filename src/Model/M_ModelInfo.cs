/*
 * Content model row. ContentModule stays empty unless ToModel finds that column.
 */
namespace ZoomLa.Model
{
    public class M_ModelInfo
    {
        public string ContentModule { get; set; } = "";
    }
}
