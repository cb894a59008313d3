/*
 * Keeps the CoE InitCmds of an EtherCAT slave in a TwinCAT project in step with a drive's startup
 * list by editing the XML a tree item produces and consumes. One direction rewrites the
 * drive-parameter commands from the drive in download order, reusing existing nodes; the other
 * resets the drive and loads the project's Data values into it. Both select commands through
 * IsDriveParameter.
 */
using System.Collections.Generic;
using DriveManagerCtrl.Interfaces;
using DriveManagerCtrl.Source;
using TCatSysManagerLib;
using System.Xml;

namespace DriveManagerCtrl
{
	class StartUpListManager
	{
		#region public static methods

		/// <summary>
		/// Returns false without changes when the tree item or the InitCmds node is missing. All
		/// drive-parameter commands are detached first and only re-appended when the drive still
		/// downloads their parameter, so they follow download order after the other commands and
		/// stale ones are dropped.
		/// </summary>
		public static bool ApplyParameterValuesToTwinCatProject(ITcSmTreeItem treeItem, Drive drive) {
			if (treeItem == null) {
				FileLogger.Log.Warn("ApplyParameterValuesToTwinCatProject: treeItem is null");
				return false;
			}
			string xml = treeItem.ProduceXml(true);

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			XmlNode initCmdsNode = doc.SelectSingleNode("/TreeItem/EtherCAT/Slave/Mailbox/CoE/InitCmds");
			if (initCmdsNode == null) {
				return false;
			}

			// Map<ParameterID, List<XmlNode>> map filled with all existing startup list nodes 
			// found in TwinCAT project

			Dictionary<IParameterID, List<XmlNode>> existingParameterNodes = new Dictionary<IParameterID, List<XmlNode>>();
			foreach (XmlNode childNode in initCmdsNode.ChildNodes) {
				ParameterID parameterID;
				if (IsDriveParameter(childNode, out parameterID)) {
					// Repeated commands for one parameter are kept in document order.
					if (!existingParameterNodes.ContainsKey(parameterID)) {
						existingParameterNodes[parameterID] = new List<XmlNode>();
					}
					existingParameterNodes[parameterID].Add(childNode);
				}
			}

			// Remove all existing startup list nodes found in TwinCAT project

			foreach (KeyValuePair<IParameterID, List<XmlNode>> keyValuePair in existingParameterNodes) {
				foreach (XmlNode childNode in keyValuePair.Value) {
					initCmdsNode.RemoveChild(childNode);
				}
			}

			// Iterate list of all downloadable parameters

			foreach (DriveParameter param in drive.GetStartUpListParametersInDownloadOrder()) {

				// The first node with exactly one Data child gets the new value; one list entry is
				// consumed per occurrence, so a parameter downloaded twice reuses a second
				// existing node if there is one and otherwise gets a new node.
				if (existingParameterNodes.ContainsKey(param.ParameterID)) {

					// If parameter already exist in TwinCAT project then just replace it's "Data" value

					List<XmlNode> paramNodes = existingParameterNodes[param.ParameterID];
					foreach (XmlNode paramNode in paramNodes) {
						XmlNodeList dataNodes = paramNode.SelectNodes("Data");
						if (dataNodes.Count == 1) {
							dataNodes[0].InnerText = param.ParamValue.Data;
							initCmdsNode.AppendChild(paramNode);
							break;    // only one paramNode are permitted
						}
					}
					paramNodes.RemoveAt(0); // remove first value
					if (paramNodes.Count == 0) {
						// remove key
						existingParameterNodes.Remove(param.ParameterID);
					}
				} else {
					// Otherwise create new parameter node and append to startup list

					CreateInitCmdNode(param, doc, initCmdsNode);
				}
			}
			// Consume changes into TwinCAT project
			treeItem.ConsumeXml(doc.InnerXml);
			return true;
		}

		/// <summary>
		/// Resetting first means parameters absent from the project keep their reset values;
		/// commands without exactly one Data child, or for IDs the drive does not know, are
		/// skipped. Parameters with a default value are also put on the drive's startup list.
		/// </summary>
		public static bool ApplyParameterValuesFromTwinCatProjectToPlugin(ITcSmTreeItem treeItem, Drive drive) {
			if (treeItem == null || drive == null) {
				FileLogger.Log.Warn("ApplyParameterValuesToTwinCatProject: treeItem or drive is null");
				return false;
			}

			// reset values for all parameters
			drive.ResetAllChangeableParameters();

			string xml = treeItem.ProduceXml(true);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);

			XmlNode initCmdsNode = doc.SelectSingleNode("/TreeItem/EtherCAT/Slave/Mailbox/CoE/InitCmds");
			if (initCmdsNode == null) {
				return false;
			}
			foreach (XmlNode childNode in initCmdsNode.ChildNodes) {
				ParameterID parameterID;
				if (IsDriveParameter(childNode, out parameterID)) {
					XmlNodeList dataNodes = childNode.SelectNodes("Data");
					if (dataNodes.Count == 1) {
						XmlNode dataNode = dataNodes.Item(0);
						DriveParameter param = drive.GetParameter(parameterID) as DriveParameter;
						if (param != null) {
							param.ParamValue.SetStartUpListValue(dataNode.InnerText);
							if (param.HasDefaultValue) {
								drive.AddToStartUpList(parameterID, false);
							}
						}
					}
				}
			}
			return true;
		}

		#endregion // public static methods

		#region private static methods
		/// <summary>
		/// Appending at the end keeps new commands in download order alongside the reused ones.
		/// </summary>
		private static void CreateInitCmdNode(DriveParameter param, XmlDocument doc, XmlNode initCmdsNode) {
			XmlElement initCmdNode = doc.CreateElement("InitCmd");
			initCmdsNode.AppendChild(initCmdNode);

			AddTag(param, doc, initCmdNode, "Transition", "PS");

			XmlElement commentNode = doc.CreateElement("Comment");
			XmlCDataSection cDataChild = doc.CreateCDataSection(param.Name + " (P" +param.ParameterID + ")");
			commentNode.AppendChild(cDataChild);
			initCmdNode.AppendChild(commentNode);

			AddTag(param, doc, initCmdNode, "Timeout", "0");
			AddTag(param, doc, initCmdNode, "Ccs", "1");
			AddTag(param, doc, initCmdNode, "Index", param.InitCmd.Index.ToString());
			AddTag(param, doc, initCmdNode, "SubIndex", param.InitCmd.SubIndex.ToString());
			AddTag(param, doc, initCmdNode, "Data", param.ParamValue.Data);
		}

		private static void AddTag(DriveParameter param, XmlDocument doc, XmlElement initCmdNode, string tag, string value) {
			XmlElement tagNode = doc.CreateElement(tag);
			tagNode.InnerText = value;
			initCmdNode.AppendChild(tagNode);
		}

		private static bool IsDriveParameter(XmlNode childNode, out ParameterID parameterID) {
			parameterID = null;
			if (childNode.Attributes["Fixed"] != null) {
				return false;
			}

			XmlNodeList indexNodes = childNode.SelectNodes("Index");
			if (indexNodes.Count != 1) {
				return false;
			}
			XmlNodeList subIndexNodes = childNode.SelectNodes("SubIndex");
			if (subIndexNodes.Count != 1) {
				return false;
			}
			// Non-numeric text makes ushort.Parse throw, which is not caught here.
			ushort i = ushort.Parse(indexNodes.Item(0).InnerText);
			ushort s = ushort.Parse(subIndexNodes.Item(0).InnerText);
			// Index is offset by 8192 and must give 1 to 4298; SubIndex is lowered by one, with 0
			// mapping to 0xFFFF. For example Index 8292, SubIndex 3 gives ParameterID(100, 2), and
			// SubIndex 0 gives (100, 0xFFFF).
			if (i <= 8192) {
				return false;
			}
			i = (ushort)(i - 8192);
			if (i < 4299) {
				if (s > 0) {
					s--;
					parameterID = new ParameterID(i, s);
				} else {
					parameterID = new ParameterID(i, 0xFFFF);
				}
				return true;
			}
			return false;
		}
		#endregion // private static methods
	}
}
