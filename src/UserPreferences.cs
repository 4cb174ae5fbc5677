/*
 * Holds fifteen on/off preferences in memory and moves them to and from the application's settings
 * store. Callers call Load to fill the fields from the stored settings, read or change them
 * through the properties, then call Save to write them back and persist them. Both methods work on
 * the backing fields directly, so each preference's Save key must name the same setting that Load
 * reads, or the value will not round-trip. Until Load runs, every preference is false.
 */
namespace brivinor
{
    public class UserPreferences
    {
        #region variables
        /// <summary>
        /// These fields are internal, so other code in the assembly can set them and skip the
        /// properties. Save and Load read and write these fields, so a change made either way is
        /// stored.
        /// </summary>
        internal bool _ExcludeTaggedFiles;
        internal bool _SearchSubfolders;
        internal bool _SaveImageinTAG;
        /// <summary>
        /// ANSITag and UTF8Tag are separate flags. Nothing in this class keeps them exclusive, so
        /// both can be true or both false at once.
        /// </summary>
        internal bool _ANSITag;
        internal bool _UTF8Tag;
        internal bool _UseNFOfiles;
        internal bool _LoadTBN;
        internal bool _SaveFolderJPG;
        internal bool _SaveBigFolderJPG;
        internal bool _DownloadFanArt;
        /// <summary>
        /// TitleOptions, UseOriginalTitle and UseFilenameAsTitle are three independent flags. This
        /// class applies no precedence among them when more than one is true.
        /// </summary>
        internal bool _TitleOptions;
        internal bool _UseOriginalTitle;
        internal bool _UseFilenameAsTitle;
        internal bool _SearchIMDB;
        internal bool _SearchMyMovies;
        #endregion
        #region vars
        /// <summary>
        /// Each property only passes the value through, with no checks or change notice. A set
        /// changes memory only, and the value is lost unless Save runs afterwards.
        /// </summary>
        public bool ExcludeTaggedFiles
        {
            get
            {
                return this._ExcludeTaggedFiles;
            }
            set
            {
                this._ExcludeTaggedFiles = value;
            }
        }
        public bool SearchSubfolders
        {
            get
            {
                return this._SearchSubfolders;
            }
            set
            {
                this._SearchSubfolders = value;
            }
        }
        public bool SaveImageinTAG
        {
            get
            {
                return this._SaveImageinTAG;
            }
            set
            {
                this._SaveImageinTAG = value;
            }
        }
        public bool ANSITag
        {
            get
            {
                return this._ANSITag;
            }
            set
            {
                this._ANSITag = value;
            }
        }
        public bool UTF8Tag
        {
            get
            {
                return this._UTF8Tag;
            }
            set
            {
                this._UTF8Tag = value;
            }
        }
        public bool UseNFOfiles
        {
            get
            {
                return this._UseNFOfiles;
            }
            set
            {
                this._UseNFOfiles = value;
            }
        }
        public bool LoadTBN
        {
            get
            {
                return this._LoadTBN;
            }

            set
            {
                this._LoadTBN = value;
            }
        }
        public bool SaveFolderJPG
        {
            get
            {
                return this._SaveFolderJPG;
            }
            set
            {
                this._SaveFolderJPG = value;
            }
        }
        public bool SaveBigFolderJPG
        {
            get
            {
                return this._SaveBigFolderJPG;
            }
            set
            {
                this._SaveBigFolderJPG = value;
            }
        }
        public bool DownloadFanArt
        {
            get
            {
                return this._DownloadFanArt;
            }
            set
            {
                this._DownloadFanArt = value;
            }
        }
        public bool TitleOptions
        {
            get
            {
                return this._TitleOptions;
            }
            set
            {
                this._TitleOptions = value;
            }
        }
        public bool UseOriginalTitle
        {
            get
            {
                return this._UseOriginalTitle;
            }
            set
            {
                this._UseOriginalTitle = value;
            }
        }
        public bool UseFilenameAsTitle
        {
            get
            {
                return this._UseFilenameAsTitle;
            }
            set
            {
                this._UseFilenameAsTitle = value;
            }
        }        
        public bool SearchIMDB
        {
            get
            {
                return this._SearchIMDB;
            }
            set
            {
                this._SearchIMDB = value;
            }
        }
        public bool SearchMyMovies
        {
            get
            {
                return this._SearchMyMovies;
            }
            set
            {
                this._SearchMyMovies = value;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Assigns each field to the settings indexer under a string key, then persists. Each key
        /// must match a settings property name exactly. An unknown name makes the indexer throw,
        /// which stops the method partway: earlier keys are left changed in memory and nothing is
        /// persisted.
        /// </summary>
        public void Save()
        {
            brivinor.Properties.Settings.Default["excludetagged"] = this._ExcludeTaggedFiles;
            brivinor.Properties.Settings.Default["usesubfolders"] = this._SearchSubfolders;
            brivinor.Properties.Settings.Default["saveimage"] = this._SaveImageinTAG;
            brivinor.Properties.Settings.Default["encodingANSI"] = this._ANSITag;
            brivinor.Properties.Settings.Default["encodingUTF8"] = this._UTF8Tag;
            brivinor.Properties.Settings.Default["usenfofiles"] = this._UseNFOfiles;
            brivinor.Properties.Settings.Default["loadTBN"] = this._LoadTBN;
            brivinor.Properties.Settings.Default["savefolderjpg"] = this._SaveFolderJPG;
            brivinor.Properties.Settings.Default["savebigfolderjpg"] = this._SaveBigFolderJPG;
            brivinor.Properties.Settings.Default["downloadfanart"] = this._DownloadFanArt;
            brivinor.Properties.Settings.Default["titleoptions"] = this._TitleOptions;
            // The keys do not follow the field names. For example, _UseOriginalTitle is stored as
            // "preferoriginaltitle", so renaming a preference means editing this string and the
            // matching read in Load.
            brivinor.Properties.Settings.Default["usefilenameastitle"] = this._UseFilenameAsTitle;
            brivinor.Properties.Settings.Default["preferoriginaltitle"] = this._UseOriginalTitle;
            brivinor.Properties.Settings.Default["searchIMDB"] = this._SearchIMDB;
            brivinor.Properties.Settings.Default["searchMyMovies"] = this._SearchMyMovies;           
            // Writes the values to disk. Without this call the indexer assignments above last only
            // as long as the process.
            brivinor.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Reads each setting through its typed property, so a wrong name fails at compile time,
        /// unlike the string keys in Save. It overwrites every field and drops unsaved changes. For
        /// example, setting SearchIMDB to true and then calling Load without Save restores the
        /// stored value.
        /// </summary>
        public void Load()
        {
            this._ExcludeTaggedFiles = brivinor.Properties.Settings.Default.excludetagged;
            this._SearchSubfolders = brivinor.Properties.Settings.Default.usesubfolders;
            this._SaveImageinTAG = brivinor.Properties.Settings.Default.saveimage;
            this._ANSITag = brivinor.Properties.Settings.Default.encodingANSI;
            this._UTF8Tag = brivinor.Properties.Settings.Default.encodingUTF8;
            this._UseNFOfiles = brivinor.Properties.Settings.Default.usenfofiles;
            this._LoadTBN = brivinor.Properties.Settings.Default.loadTBN;
            this._SaveFolderJPG = brivinor.Properties.Settings.Default.savefolderjpg;
            this._SaveBigFolderJPG = brivinor.Properties.Settings.Default.savebigfolderjpg;
            this._DownloadFanArt = brivinor.Properties.Settings.Default.downloadfanart;
            // The statements here and in Save are not in field-declaration order. Each field is
            // paired with its setting by name, not by position, so an added preference needs a
            // line in both methods.
            this._TitleOptions = brivinor.Properties.Settings.Default.titleoptions;
            this._UseFilenameAsTitle = brivinor.Properties.Settings.Default.usefilenameastitle;
            this._UseOriginalTitle = brivinor.Properties.Settings.Default.preferoriginaltitle;
            this._SearchIMDB = brivinor.Properties.Settings.Default.searchIMDB;
            this._SearchMyMovies = brivinor.Properties.Settings.Default.searchMyMovies;
        }
        #endregion
    }
}
