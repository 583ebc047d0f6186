/*
 * Node lookups: one node row by ID, and the template a node assigns to a given model in
 * NodeTemplate.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_Node
    {
        public M_Node GetNodeXML(int NodeID)
        {
            return SqlHelper.ToModel<M_Node>(SqlHelper.Query("SELECT * FROM Node WHERE NodeID=@p0", NodeID));
        }

        /// <summary>
        /// 节点为该模型指定的模板；没有时返回 ""
        /// </summary>
        public string GetModelTemplate(int NodeID, int ModelID)
        {
            DataTable dt = SqlHelper.Query("SELECT Template FROM NodeTemplate WHERE NodeID=@p0 AND ModelID=@p1", NodeID, ModelID);
            // When several rows match, only the first returned is used. When none match, the
            // result is an empty string, not null.
            return dt.Rows.Count > 0 ? dt.Rows[0]["Template"].ToString() : "";
        }
    }
}
