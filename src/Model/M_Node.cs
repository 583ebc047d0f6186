/*
 * Node row model. ToModel converts the stored PurviewType value to bool with Convert.ChangeType.
 */
namespace ZoomLa.Model
{
    public class M_Node
    {
        public int NodeID { get; set; }
        public int ParentID { get; set; }
        public bool PurviewType { get; set; }
    }
}
