/*
 * Defines three things: a data holder for configuration values, a tree of path nodes, and a static
 * table of delegates that outside code fills in and calls. Node.AddPath splits a
 * backslash-separated relative path and walks down from the node it is called on. It reuses
 * children that already exist and creates missing ones, so repeated calls merge into one tree.
 * Each new node checks the disk under a storage root once to decide whether it is a folder. The
 * adapter's delegate fields are static, so every user of the class shares them, and each must be
 * assigned before it is invoked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using TorneTec.Hbc.Data;

namespace ProjectApplicationClrInitializer
{
    /// <summary>
    /// Holds public fields only, with no constructor logic or validation. It does not derive from
    /// EventArgs, so it cannot serve directly as the argument type of a standard EventHandler.
    /// </summary>
    public class CoreConfigurationChangedEventArgs
    {
        public string appDisplayName;
        /// <summary>
        /// The three topology fields are typed ValueType, so they hold a boxed struct (or null),
        /// and readers must unbox to the exact runtime type.
        /// </summary>
        public ValueType EmptyDeviceTopology;
        public ValueType EmptyModelTopology;
        public ValueType EmptyHardwareTopology;
        public ValueType EmptyCableHarnessTopology;
        public Dictionary<object, object> BuildResultFiles;
        public TorneTec.Hbc.Data.Access access;
        public IEnumerable<String> simulinkModelPaths;
    }

    public class Node
    {
        /// <summary>
        /// Children are keyed by a single path component, not by the full path, and the default
        /// string comparer makes lookups case-sensitive: "Src" and "src" become separate siblings.
        /// </summary>
        public IDictionary<string, Node> _nodes;
        /// <summary>
        /// Holds the path accumulated from the node where AddPath started, e.g. "src\\lib" for the
        /// second level. A root made by the parameterless constructor keeps a null path.
        /// </summary>
        public string _path;
        public string _fileFilter;
        public bool _isFolder;

        /// <summary>
        /// Shares the source's child dictionary by reference, so children added through either node
        /// appear in both. _fileFilter and _isFolder are not copied and stay null and false.
        /// </summary>
        public Node(Node node)
        {
            _nodes = node._nodes;
            _path = node._path;
        }

        public Node(string path)
        {
            _nodes = new Dictionary<string, Node>();
            _path = path;
        }

        public Node()
        {
            _nodes = new Dictionary<string, Node>();
        }

        /// <summary>
        /// Example: path "src\\lib" with storagePath "C:\\proj" creates "src" (checked as
        /// "C:\\proj\\src") and then "src\\lib" (checked as "C:\\proj\\src\\lib"). Nodes that
        /// already exist keep their earlier file filter and folder flag. A leading or doubled
        /// backslash yields an empty component, which becomes its own node keyed by "". A null path
        /// throws at Split.
        /// </summary>
        public void AddPath(string path, string storagePath, string fileFilter)
        {
            Node node;

            string[] components = path.Split('\\');
            Node current = this;
            StringBuilder sb = new StringBuilder();

            for (int index = 0; index < components.Length; index++)
            {
                string component = components[index];
                // The builder accumulates the prefix up to and including this component, which
                // becomes the new node's stored path.
                sb.Append(component);

                if (!current._nodes.TryGetValue(component, out node))
                {
                    node = new Node(sb.ToString());
                    node._fileFilter = fileFilter;
                    // The folder flag is computed only when a node is created, so it does not
                    // follow later changes on disk.
                    node._isFolder = IsFolder(storagePath + "\\" + sb.ToString());

                    current._nodes[component] = node;
                }
                // Descends into the child whether it was just created or already present, so the
                // next component is placed beneath it.
                current = node;

                // The separator is appended after the node is created, so stored paths never end
                // with a backslash.
                sb.Append("\\");
            }
        }

        /// <summary>
        /// Returns true only when the Directory attribute is set. Any exception, such as a missing
        /// path, denied access or invalid characters, is swallowed and yields false, so an absent
        /// entry looks like a file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsFolder(string path)
        {
            try
            {
                return (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
            }
            catch (Exception)
            {
            }
            return false;
        }

    }

    /// <summary>
    /// Exposes only static delegate fields, with no instance state. Invoking a field that is still
    /// null throws NullReferenceException, so callers must assign it first or check for null.
    /// </summary>
    public class ProjectApplicationAdapter
    {
        public delegate IEnumerable<string[]> GetConnectedPlatformsDel();
        public delegate IEnumerable<IObjectBase> GetConnectedPlatformsDel1();
        public delegate void DownloadToHWDel(string applicationFilePath, string ip);
        public delegate void SetCoreApplicationNameDel(string applicationDisplayName);
        public delegate void LoadCoreApplDel(string path, string appDisplayName);
        public delegate Access GetPlatformAccessDel();
        /// <summary>
        /// U1 marshals the bool as one byte when the delegate crosses to or from native code. The
        /// same attribute on the other delegates and parameters below has the same effect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool SaveCoreApplDel();
        public delegate void CloseCoreApplicationDel();
        public delegate void GetMainWndHandleDel(int xDeskMainWndHandle);
        /// <summary>
        /// The bool parameter is also marshalled as a single byte, matching the U1 return
        /// marshalling used elsewhere.
        /// </summary>
        public delegate void LoadProjectApplicationWizard([MarshalAs(UnmanagedType.U1)] bool projectLoaded, int xDeskMainWndHandle);
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool LoadApplicationMigratorDel(string projectFilePath, string applicationFilePath);

        /// <summary>
        /// Explicit null initializers match the default value of the fields declared without one,
        /// so both forms start unassigned.
        /// </summary>
        static public GetConnectedPlatformsDel getConnectedPlatformsDel = null;
        static public GetConnectedPlatformsDel1 getConnectedPlatformsDel1 = null;
        static public GetPlatformAccessDel getPlatformAccess = null;
        static public DownloadToHWDel downloadToHWDel = null;
        static public SetCoreApplicationNameDel setCoreApplicationNameDel = null;
        static public LoadCoreApplDel loadApplicationDel;
        static public SaveCoreApplDel saveCoreApplDel;
        static public CloseCoreApplicationDel closeCoreApplicationDel;
        static public GetMainWndHandleDel getMainWndHandle;
        static public LoadProjectApplicationWizard showPAWizard;
        static public LoadApplicationMigratorDel migrateApplication;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ImportDevice();
        static public ImportDevice importDeviceDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ImportDeviceXls();
        static public ImportDeviceXls importDeviceXlsDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportDeviceXml();
        static public ExportDeviceXml exportDeviceXmlDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportDeviceXls();
        static public ExportDeviceXls exportDeviceXlsDel = null;
        /// <summary>
        /// Carries a single flag through to whatever handler is assigned; the adapter itself does
        /// not interpret it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool AddDevice([MarshalAs(UnmanagedType.U1)] bool replaceExisting);
        static public AddDevice addDeviceDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool RemoveDevice();
        static public RemoveDevice removeDeviceDel = null;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportModelXml();
        static public ExportModelXml exportModelXmlDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ReplaceModel();
        static public ReplaceModel replaceModelDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool RemoveModel();
        static public RemoveModel removeModelDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool IsMcdEntity();
        static public IsMcdEntity isMcdEntityDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ReloadMcd();
        static public ReloadMcd reloadMcdDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ClearMcd();
        static public ClearMcd clearMcdDel = null;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportHardwareXml();
        static public ExportHardwareXml exportHardwareXmlDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ReplaceHardware();
        static public ReplaceHardware replaceHardwareDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool RemoveHardware();
        static public RemoveHardware removeHardwareDel = null;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportHarnessXml();
        static public ExportHarnessXml exportHarnessXmlDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ExportHarnessXls();
        static public ExportHarnessXls exportHarnessXlsDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ReplaceHarness();
        static public ReplaceHarness replaceHarnessDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool RemoveHarness();
        static public RemoveHarness removeHarnessDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool CalculateHarness();
        static public CalculateHarness calculateHarnessDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowAtmConf();
        static public ShowAtmConf showAtmConfDel = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowBuildConf();
        static public ShowBuildConf showBuildConf = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowDeviceTopology();
        static public ShowDeviceTopology showDevTop = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowDeviceConnectors();
        static public ShowDeviceConnectors showDevCon = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowHardwareResTopology();
        static public ShowHardwareResTopology showHwResTop = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowModelTopology();
        static public ShowModelTopology showModelTop = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowModelCommunication();
        static public ShowModelCommunication showModelCom = null;
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool ShowPinsAndExternalWiring();
        static public ShowPinsAndExternalWiring showPinsAndWiring = null;
        /// <summary>
        /// The only bool-returning delegate here that takes an argument, a string passed unchanged
        /// to the assigned handler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool CheckContextMenuInfo(string infoString);
        static public CheckContextMenuInfo checkCtxtMenuInfo = null;

        // filemanager actions
        static public AddFolderDel addFolder = null;
        /// <summary>
        /// C# allows the field above to use this delegate type before its declaration, because
        /// member order inside a class does not matter.
        /// </summary>
        public delegate void AddFolderDel();
        static public ConfigureFolderDel configureFolder = null;
        /// <summary>
        /// Takes a folder path string that the adapter passes through without checking it.
        /// </summary>
        public delegate void ConfigureFolderDel(string folderPath);
        static public RemoveFolderDel removeFolder = null;
        public delegate void RemoveFolderDel(string folderPath);
        /// <summary>
        /// Like the other folder actions, it stays null until outside code assigns it.
        /// </summary>
        static public RefreshFolders refreshFolders = null;
        public delegate void RefreshFolders();
    }
}
