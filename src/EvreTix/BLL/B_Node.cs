using System;
using System.Data;
using System.IO;
using System.Web.Hosting;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>Nodes (sites), kept in the Node table and in a cache file of every node, App_Data/NodeList.xml.</summary>
    public class B_Node
    {
        private static readonly object CacheLock = new object();

        private static string CachePath
        {
            get { return HostingEnvironment.MapPath("~/App_Data/NodeList.xml"); }
        }

        private static DataTable LoadCache()
        {
            lock (CacheLock)
            {
                if (!File.Exists(CachePath))
                {
                    new B_Node().GetCreateAllListXML();
                }
                DataSet ds = new DataSet();
                ds.ReadXml(CachePath, XmlReadMode.ReadSchema);
                return ds.Tables[0];
            }
        }

        private static void SaveCache(DataTable dt)
        {
            lock (CacheLock)
            {
                dt.TableName = "Node";
                dt.WriteXml(CachePath, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>Rewrites the cache file from the database.</summary>
        public void GetCreateAllListXML()
        {
            SaveCache(DBHelper.Query("select * from Node order by NodeID"));
        }

        /// <summary>The node from the cache; one that is not there comes back with NodeID 0.</summary>
        public M_Node GetNodeXML(int nodeId)
        {
            DataTable all = LoadCache();
            DataTable dt = all.Clone();
            foreach (DataRow dr in all.Select("NodeID=" + nodeId))
            {
                dt.ImportRow(dr);
            }
            return DBHelper.ToModel<M_Node>(dt);
        }

        public int AddNode(M_Node node)
        {
            node.NodeID = DBHelper.Save("Node", node, "NodeID", true);
            return node.NodeID;
        }

        public void AddNodeXML(M_Node node)
        {
            DataTable dt = LoadCache();
            dt.Merge(DBHelper.Query("select * from Node where NodeID=@p0", node.NodeID));
            SaveCache(dt);
        }

        public void UpdateNode(M_Node node)
        {
            DBHelper.Save("Node", node, "NodeID", false);
            GetCreateAllListXML();
        }

        /// <summary>Deletes the node and the nodes below it.</summary>
        public void DelNode(int nodeId)
        {
            DelNodeRows(LoadCache(), nodeId);
            GetCreateAllListXML();
        }

        private static void DelNodeRows(DataTable all, int nodeId)
        {
            foreach (DataRow dr in all.Select("ParentID=" + nodeId))
            {
                DelNodeRows(all, Convert.ToInt32(dr["NodeID"]));
            }
            DBHelper.Scalar("delete from Node where NodeID=@p0", nodeId);
        }

        /// <summary>True when a site of that name stands under that parent.</summary>
        public bool CheckSiteName(string nodeName, string parentId)
        {
            return Convert.ToInt32(DBHelper.Scalar("select count(*) from Node where NodeName=@p0 and ParentID=@p1", nodeName, Common.DataConverter.CLng(parentId))) > 0;
        }

        /// <summary>The Depth of a new child of parentId.</summary>
        public int GetDepth(int parentId)
        {
            return parentId == 0 ? 1 : GetNodeXML(parentId).Depth + 1;
        }

        /// <summary>The NodeDir folders below /Site down to nodeId, each led by '/': "/a/b"; "" for 0.</summary>
        public string GetDir(int nodeId, string dir)
        {
            if (nodeId == 0)
            {
                return dir;
            }
            M_Node node = GetNodeXML(nodeId);
            return GetDir(node.ParentID, "/" + node.NodeDir + dir);
        }

        /// <summary>Appends a row (NodeID, NodeName) for every site below nodeId, depth first, indented by level.</summary>
        public void GetSiteList(int nodeId, DataTable dt)
        {
            AddSites(LoadCache(), nodeId, dt, "　", false);
        }

        /// <summary>The list page's form: NodeID, NodeName as its link and AddTime.</summary>
        public void GetSiteList(int nodeId, DataTable dt, int adminType)
        {
            AddSites(LoadCache(), nodeId, dt, "", true);
        }

        private static void AddSites(DataTable all, int nodeId, DataTable dt, string indent, bool link)
        {
            foreach (DataRow node in all.Select("ParentID=" + nodeId, "NodeID"))
            {
                DataRow dr = dt.NewRow();
                dr["NodeID"] = node["NodeID"];
                if (link)
                {
                    dr["NodeName"] = "<img align=\"absmiddle\" src=\"/ManageSite/Images/site.gif\"/><a href='../Guide/SiteNavigation.aspx?nid=" + node["NodeID"] + "' target=\"site_left\" >" + node["NodeName"] + "</a>";
                    dr["AddTime"] = node["AddTime"];
                }
                else
                {
                    dr["NodeName"] = indent + "┗" + node["NodeName"];
                }
                dt.Rows.Add(dr);
                AddSites(all, Convert.ToInt32(node["NodeID"]), dt, indent + "　", link);
            }
        }
    }
}
