using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;


namespace LogIt
{
    /// <summary>
    /// A lazily created singleton; the settings are read once in init unless a caller forces a
    /// refresh.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Static fields are initialised before instance fields, so m_ProductVersion below can read
        /// the assembly version.
        /// </summary>
        private static AssemblyName assemName = Assembly.GetExecutingAssembly().GetName();
        private int m_windowInterval;
        private static Config _inst = null;
        private String company = "Example Software ";
        private String m_ProductVersion = assemName.Version.ToString();
        private String appRegURL = "http://logit.example/register.aspx";
        private string m_programName = "LogIt! Time Logger";
        private String m_helpFileRelPathFromAppRoot = "";
        private String m_helpFileProviderNameSpacePath = "";
        private String m_supportURL = "";
        private String m_supportEmail = "";

        #region Methods
        private Config()
        {
            init();
        }

        /// <summary>
        /// Passing true replaces the shared instance and reloads popupInterval; callers still
        /// holding the old instance keep its values.
        /// </summary>
        public static Config instance( bool forceRefresh )
        {
            if ( _inst == null || forceRefresh )
            {
                _inst = new Config();
            }
            return _inst;
        }

        public static Config instance()
        {
            return instance( false );
        }

        /*****
         * Note the paths for the help files have to contain two laters:
         *		1. In the Setup Project add the DIR file structure sEXEDIR/help
         *		2. Add the help files with DIR structure sEXEDIR/help
         *		3. sEXEDIR resolve to either Program Files or Documents and Settings/All Users/Application Data
         *					depending whether it's a user mode or machine mode install
         * Since both cases for the CHM file are in the "help" sub dir I'm hard coding it here, but it is risky
         * if it's not.
         * */
        private void init()
        {
            m_helpFileRelPathFromAppRoot = "\\help\\LogItHelp.chm";
            m_helpFileProviderNameSpacePath = Application.StartupPath + m_helpFileRelPathFromAppRoot;
            m_supportURL = "http://logit.example";
            m_supportEmail = "support@logit.example";
            try
            {
                // A popupInterval setting that is missing or unreadable falls back to 60.
                m_windowInterval = global::LogIt.Properties.Settings.Default.popupInterval;
            }
            catch ( Exception )
            {
                m_windowInterval = 60;
            }
        }
        #endregion
        #region Properties
        public String ProductVersion
        {
            set
            {
                m_ProductVersion = value;
            }
            get
            {
                return ( m_ProductVersion );
            }
        }

        public string programName
        {
            get
            {
                return ( m_programName );
            }
        }

        public string supportEmail
        {
            get
            {
                return ( m_supportEmail );
            }
        }

        public string supportURL
        {
            get
            {
                return ( m_supportURL );
            }
        }

        public string helpFileRelPathFromAppRoot
        {
            get
            {
                return ( m_helpFileRelPathFromAppRoot );
            }
        }

        public string helpFileProviderNameSpacePath
        {
            get
            {
                return (m_helpFileProviderNameSpacePath);
            }
        }
        public int WindowInterval
        {
            set
            {
                // The setter updates the field, persists the user setting, and then pushes the new
                // interval to the running LogIt instance, in that order.
                m_windowInterval = value;
                global::LogIt.Properties.Settings.Default.popupInterval = value;
                global::LogIt.Properties.Settings.Default.Save();
                LogIt.instance().setInterval( m_windowInterval );
            }
            get
            {
                return ( m_windowInterval );
            }
        }

        public String AppRegURL
        {
            get
            {
                return ( appRegURL );
            }
        }
        public string gA
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append( "LICENSE_KEY_PLACEHOLDER" );
                return sb.ToString();
            }
        }
        #endregion
    }
}
