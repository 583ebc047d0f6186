/*
 * Maps only the Mobile column of a Users row; ToModel ignores every other column.
 */
namespace ZoomLa.Model
{
    public class M_Uinfo
    {
        public string Mobile { get; set; } = "";
    }
}
