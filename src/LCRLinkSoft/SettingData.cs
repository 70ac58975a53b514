/*
 * Keeps application settings in one shared instance and stores them as XML in the user's
 * application-data folder. LoadFromXmlFile reads the per-user config file or falls back to a
 * default file. When neither exists, it writes the setDefault values to the default file and
 * copies it to the config path. SaveToXmlFile writes the current Instance back to the config file.
 * Forms and ResourceMng read the values through Instance, so loading must happen before they run,
 * and read or write errors are shown in message boxes rather than thrown.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;


namespace LCRLinkSoft
{
    /// <summary>
    /// XmlSerializer writes only the public read-write properties, so a new setting needs a public
    /// getter and setter to be saved and loaded.
    /// </summary>
    [Serializable]
    public class SettingData
    {
        private string _comName;
        private int _intervalIndex;
        private int _intervalValue;
        private double _UpperValue;
        private double _LowerValue;
        private bool _UpperValid;
        private bool _LowerValid;
        private bool _UpperOver;
        private bool _UpperBelow;
        private bool _LowerOver;
        private bool _LowerBelow;
        private int _UpperUnit;
        private int _LowerUnit;
        private int _language;

        /// <summary>
        /// Shared object behind Instance: created empty on first access and replaced when
        /// LoadFromXmlFile deserializes a file.
        /// </summary>
        [NonSerialized] private static SettingData _instance;

        public String ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        public int IntervalIndex
        {
            get { return _intervalIndex; }
            set { _intervalIndex = value; }
        }
        public int IntervalValue
        {
            get { return _intervalValue; }
            set { _intervalValue = value; }
        }
        public double UpperValue
        {
            get { return _UpperValue; }
            set { _UpperValue = value; }
        }
        public double LowerValue
        {
            get { return _LowerValue; }
            set { _LowerValue = value; }
        }
        /// <summary>
        /// Index into Units.ascii and the dialog's unit combo boxes, e.g. 1 for "kOhm".
        /// </summary>
        public int UpperUnit
        {
            get { return _UpperUnit; }
            set { _UpperUnit = value; }
        }
        public int LowerUnit
        {
            get { return _LowerUnit; }
            set { _LowerUnit = value; }
        }
        public bool UpperValid
        {
            get { return _UpperValid; }
            set { _UpperValid = value; }
        }
        public bool LowerValid
        {
            get { return _LowerValid; }
            set { _LowerValid = value; }
        }
        public bool UpperOver
        {
            get { return  _UpperOver; }
            set { _UpperOver = value; }
        }
        public bool UpperBelow
        {
            get { return  _UpperBelow; }
            set { _UpperBelow = value; }
        }
        public bool LowerOver
        {
            get { return  _LowerOver; }
            set { _LowerOver = value; }
        }
        public bool LowerBelow
        {
            get { return  _LowerBelow; }
            set { _LowerBelow = value; }
        }

        /// <summary>
        /// Holds a LANGUAGE constant. ResourceMng.setResourceManager chooses its resource set from
        /// this value.
        /// </summary>
        public int Language
        {
            get {return _language;}
            set { _language = value; }
        }
        
        [XmlIgnore]
        public static SettingData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SettingData();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// The config file takes priority over the default file. When only the default file exists,
        /// the instance is read from it and no config file is written until SaveToXmlFile runs.
        /// </summary>
        public static void LoadFromXmlFile()
        {

            FileStream fs = null;
            String fname = GetSettingPath();
            bool fileFind = false;
            
            // download file ?
            if (File.Exists(fname)) 
            {
                fileFind = true;
            }
            else // read default xml file
            {
                fname = GetDefaultSettingPath();
                fileFind = File.Exists(fname);
            }

            if (fileFind)   //ファイル読み込み
            {
                try
                {
                    fs = new FileStream(fname, FileMode.Open, FileAccess.Read);
                    XmlSerializer serializer =
                        new XmlSerializer(typeof(SettingData));
                    object obj = serializer.Deserialize(fs);
                    fs.Close();
                    // Replacing Instance changes what every later Instance read returns.
                    // References taken earlier still point to the old object.
                    Instance = obj as SettingData;
                }
                catch (Exception e)
                {
                    // On a read or parse failure the defaults are used.
                    Instance.setDefault();
                    // By this point the current Instance has already been reset to defaults, so
                    // the program continues with them and the unreadable file stays in place.
                    MessageBox.Show(e.Message,APP.NAME,MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
            else    //ファイルが無い場合ファイルを作る
            {
                try
                {
                    // Defaults are set first so that Instance keeps them even if a later write or
                    // the copy throws. On success, both the default and the config file exist
                    // afterwards.
                    Instance.setDefault();  // ファイルが無い場合は初期値をセットする
                    fs = new FileStream(fname, FileMode.Create, FileAccess.ReadWrite);
                    XmlSerializer serializer =
                                new XmlSerializer(typeof(SettingData));
                    serializer.Serialize(fs, Instance);
                    fs.Close();

                    // create new xml file
                    File.Copy(fname, GetSettingPath());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, APP.NAME, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
        }
        /// <summary>
        /// FileMode.Create creates the config file or truncates an existing one, so the file holds
        /// only the current Instance.
        /// </summary>
        public static void SaveToXmlFile()
        {
            
            String fname = GetSettingPath();
            FileStream fs = null;
            
            try
            {
                fs = new FileStream(fname, FileMode.Create, FileAccess.Write);
                XmlSerializer serializer =
                            new XmlSerializer(typeof(SettingData));
                serializer.Serialize(fs, Instance);
                fs.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, APP.NAME, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        /// 設定ファイル名
        private static string GetSettingPath()
        {
            // Both files sit directly in the roaming application-data folder and are named from
            // Application.ProductName, which with the product attribute in AssemblyInfo gives
            // "LCRLink_config".
            String dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(dir, Application.ProductName + "_config");
        }
        #region パブリック メソッド
        /// ファイルが無い場合
        private static string GetDefaultSettingPath()
        {
            String dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(dir, Application.ProductName + "_default");
        }

        /// <summary>
        /// ファイルが無い場合は初期値をセットする
        /// </summary>
        public void setDefault()
        {
            //Intervalはコンボボックスのインデックスとして保持するので注意が必要
            IntervalIndex = INTERVAL.FAST;      // 高速測定(Fast)
            // Both limits start disabled at 0 Ohm, with the upper limit set to Over and the lower
            // to Under. Interval value is 1 and the language is Japanese.
            IntervalValue = 1;
            UpperValue = 0.0;
            LowerValue = 0.0;
            UpperValid = false;
            LowerValid = false;
            UpperOver = true;
            UpperBelow = false;
            LowerOver = false;
            LowerBelow = true;
            UpperUnit = Units.Ohm;
            LowerUnit = Units.Ohm;
            Language = LANGUAGE.JAPANESE;
        }
        #endregion
    }
}
