/*
 * Renders a user product's detail page from a template file. The template is taken from the node
 * for that product's model, or else from the model's own content template. The file is read from
 * disk and expanded by two tag processors. When the output holds a {#Content}...{/#Content} block
 * and a {ZL.Page .../} tag, the block is split into pages. Only the page chosen by the page query
 * value is kept, and the tag is replaced by navigation links. The resulting HTML is written
 * straight to the response.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZoomLa.Common;
using ZoomLa.Model;
using ZoomLa.BLL;
using ZoomLa.Components;

public partial class Store_Shopinfo : System.Web.UI.Page
{
    B_Content conll = new B_Content();
    B_Model modell = new B_Model();
    B_CreateShopHtml shll = new B_CreateShopHtml();
    B_CreateHtml bll = new B_CreateHtml();
    B_Node nodell = new B_Node();
    B_User userll = new B_User();
    B_UserProduct upll = new B_UserProduct();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["ItemID"]))
        {
            int ProductID = DataConverter.CLng(Request.QueryString["ItemID"]);
            // A missing, zero or negative page value falls back to page 1.
            int PageNum = string.IsNullOrEmpty(Request.QueryString["page"]) ? 1 : DataConverter.CLng(Request.QueryString["page"]);
            if (PageNum <= 0) { PageNum = 1; }
            M_UserProduct m_pro = upll.GetproductByid(ProductID);
            if (m_pro == null)
            {
                Response.Write("[产生错误的可能原因：您访问的商品信息不存在！]");
                Response.End();
                return;
            }
            int NodeID = m_pro.Nodeid;
            int ModelID = m_pro.ModelID;
            M_Node nodemod = nodell.GetNodeXML(NodeID);
            // Nodes flagged with PurviewType require a logged-in user before the content is shown.
            if (nodemod.PurviewType)
            {
                if (!userll.CheckLogin())
                {
                    function.WriteErrMsg("该信息所属栏目需登录验证，请先登录再进行此操作！", "/User/login.aspx");
                }
            }
            M_ModelInfo model = modell.GetModelById(ModelID);
            string TemplateFileName = nodell.GetModelTemplate(NodeID, ModelID);
            string TemplateFile = model.ContentModule;
            // A template assigned at node level for this model takes precedence over the model's
            // own ContentModule.
            if (!string.IsNullOrEmpty(TemplateFileName)) { TemplateFile = TemplateFileName; }
            if (string.IsNullOrEmpty(TemplateFile))
            {
                Response.Write("[产生错误的可能原因：该商品所属模型未指定模板！]");
                return;
            }
            // The relative template path is joined to the application root and template directory,
            // and forward slashes become backslashes to form a Windows file path.
            TemplateFile = Request.PhysicalApplicationPath + SiteConfig.SiteOption.TemplateDir + TemplateFile;
            TemplateFile = TemplateFile.Replace("/", "\\");
            string HtmlCode = FileSystemObject.ReadFile(TemplateFile);
            // Shop tags are expanded first, then general content tags with this ProductID, so both
            // kinds of tags can appear in one template.
            HtmlCode = shll.CreateShopHtml(HtmlCode, 0, 0);
            HtmlCode = bll.CreateHtml(HtmlCode, 0, ProductID, "0");
            if (!string.IsNullOrEmpty(HtmlCode))
            {
                string ContentCode = "";
                string PageCode = "";
                string ContentPageRegex = @"{\#Content}([\s\S])*?{\/\#Content}";
                string RelContentCode = "";
                // Only the first {#Content} block is used. RelContentCode keeps the wrapper tags
                // so that the whole block, tags included, can be replaced later.
                if (Regex.IsMatch(HtmlCode, ContentPageRegex, RegexOptions.IgnoreCase))
                {
                    ContentCode = Regex.Match(HtmlCode, ContentPageRegex, RegexOptions.IgnoreCase).Value;
                    RelContentCode = ContentCode;
                    ContentCode = ContentCode.Replace("{#Content}", "").Replace("{/#Content}", "");
                }

                bool IsPageCode = false;
                string PageRegex = @"{ZL\.Page([\s\S])*?\/}";
                if (Regex.IsMatch(HtmlCode, PageRegex, RegexOptions.IgnoreCase))
                {
                    PageCode = Regex.Match(HtmlCode, PageRegex, RegexOptions.IgnoreCase).Value;
                    IsPageCode = true;
                }
                if (IsPageCode)
                {
                    // A pagination tag with no content block to split is just removed.
                    if (string.IsNullOrEmpty(ContentCode))
                    {
                        HtmlCode = HtmlCode.Replace(PageCode, "");
                    }
                    else
                    {
                        // Spaces in the tag become commas. For example, {ZL.Page a="X" b="300"/}
                        // yields a="X",b="300", which gives label X as CodeBar and 300 as
                        // TitleNum.
                        string PageParams = PageCode.Replace("{ZL.Page ", "").Replace("/}", "").Replace(" ", ",");
                        string SegmentCode = "";
                        // TitleNum defaults to 500 and is passed to both GetContentPage and
                        // GetPage. Only a second tag parameter overrides it.
                        int TitleNum = 500;
                        IList<string> PageContentList = new List<string>();
                        if (string.IsNullOrEmpty(PageParams))
                        {
                            SegmentCode = "{loop}<a href=\"{$pageurl/}\">{$pageid/}</a>$$$<b>[{$pageid/}]</b>{/loop}";
                            PageContentList = bll.GetContentPage(ContentCode, TitleNum);
                        }
                        else
                        {
                            string[] ParamList = PageParams.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (ParamList.Length == 0)
                            {
                                SegmentCode = "{loop}<a href=\"{$pageurl/}\">{$pageid/}</a>$$$<b>[{$pageid/}]</b>{/loop}";
                                PageContentList = bll.GetContentPage(ContentCode, TitleNum);
                            }
                            else
                            {
                                string CodeBar = ParamList[0].Split('=')[1].Replace("\"", "");
                                if (ParamList.Length > 1)
                                {
                                    TitleNum = DataConverter.CLng(ParamList[1].Split('=')[1].Replace("\"", ""));
                                }
                                B_Label labll = new B_Label();
                                // The first parameter names a label whose content becomes the
                                // navigation template. An empty label falls back to the built-in
                                // loop template.
                                SegmentCode = labll.GetLabelXML(CodeBar).Content;
                                if (string.IsNullOrEmpty(SegmentCode))
                                {
                                    SegmentCode = "{loop}<a href=\"{$pageurl/}\">{$pageid/}</a>$$$<b>[{$pageid/}]</b>{/loop}";
                                }
                                PageContentList = bll.GetContentPage(ContentCode, TitleNum);
                            }
                        }

                        if (PageContentList.Count > 0)
                        {
                            // Out-of-range page numbers are clamped to the last page, so page=7 on
                            // 3 pages shows page 3.
                            if (PageNum > PageContentList.Count) { PageNum = PageContentList.Count; }
                            HtmlCode = HtmlCode.Replace(RelContentCode, PageContentList[PageNum - 1]);
                            HtmlCode = HtmlCode.Replace(PageCode, bll.GetPage(SegmentCode, ProductID, PageNum, PageContentList.Count, TitleNum));
                        }
                        else
                        {
                            // When splitting yields no pages, the content is shown unsplit and the
                            // pagination tag is removed.
                            HtmlCode = HtmlCode.Replace(RelContentCode, ContentCode);
                            HtmlCode = HtmlCode.Replace(PageCode, "");
                        }
                    }
                }
                else
                {
                    // Without a pagination tag, only the {#Content} wrapper tags are stripped and
                    // the content is kept whole.
                    if (!string.IsNullOrEmpty(ContentCode)) { HtmlCode = HtmlCode.Replace(RelContentCode, ContentCode); }
                }
            }
            Response.Write(HtmlCode);
        }
    }
}
