/*
 * Carries one Node row, filled by DBHelper.ToModel from the table or the NodeList.xml cache and
 * saved by DBHelper.Save with NodeID as key.
 */
namespace EvreTix.Model
{
    /// <summary>A node of the Node table; a site (channel) is a node with NodeType 5.</summary>
    public class M_Node
    {
        /// <summary>
        /// 0 for a node not found; AddNode sets it from the new row's id.
        /// </summary>
        public int NodeID { get; set; }
        /// <summary>
        /// 0 for a top-level node; DelNode and the site lists follow ParentID downward.
        /// </summary>
        public int ParentID { get; set; }
        /// <summary>
        /// Parent's Depth plus 1, or 1 at the top, as GetDepth computes it.
        /// </summary>
        public int Depth { get; set; }
        public int NodeBySite { get; set; }
        public int NodeType { get; set; }
        public string NodeName { get; set; }
        public string NodeDir { get; set; }
        public string Tips { get; set; }
        public string NodeUrl { get; set; }
        public string NodeListUrl { get; set; }
        public string NodePic { get; set; }
        public string Description { get; set; }
        public string Meta_Keywords { get; set; }
        public string Meta_Description { get; set; }
        public string ListTemplateFile { get; set; }
        public string IndexTemplate { get; set; }
        public string LastinfoTemplate { get; set; }
        public string HotinfoTemplate { get; set; }
        public string ProposeTemplate { get; set; }
        public string ContentModel { get; set; }
        public string Custom { get; set; }
        public string OpenTypeTrue { get; set; }
        public string ItemOpenTypeTrue { get; set; }
        public string AuditNodeList { get; set; }
        public string SiteConfige { get; set; }
    }
}
