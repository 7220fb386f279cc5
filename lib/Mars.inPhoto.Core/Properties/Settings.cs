/*
 * Holds the library's per-user settings as one shared, synchronized instance reached through
 * Default. Each property reads and writes a named slot through the base indexer, which loads the
 * stored values on first use and falls back to the DefaultSettingValue attribute when nothing is
 * stored. Values stay in memory until Save; Reset restores the defaults and Reload re-reads the
 * stored values. Category attributes group the properties in the options grid, and the Processing
 * category is also exactly the set shown on the processing-only page. The constructor hands the
 * error report address to the error dialog and hooks SettingsSaving so every value is written back
 * before each save.
 */
namespace Mars.inPhoto.Core.Properties {
    
    
    /// <summary>
    /// The library's per-user settings, shown by category in the options grid. The lock, the
    /// password, the window mode and the server addresses are kept out of the grid.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Built when the class is first used. Synchronized makes the shared instance's members
        /// thread-safe and returns SettingsBase, hence the cast back to Settings.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// The error report dialog lives in Mars.Common, which knows nothing of these settings, so
        /// the address is handed to it here. Under Mono a setting still at its default is saved
        /// empty, and an empty string then loads as "" instead of the default, so each value is
        /// set again before saving.
        /// </summary>
        public Settings() {
            // Reads the setting while the shared instance is being built, loading the stored value
            // or the default. The dialog therefore gets the value in effect at that moment, and
            // this class passes on no later change.
            global::Mars.Common.Exeptions.ErrorReportDialog.ReportUrl = this.ErrorReportUrl;
            // Runs on every Save, including the one after OK in OptionsForm and the one after
            // Reset in ResetOptions. After a reset, every default is therefore written out
            // explicitly.
            this.SettingsSaving += (sender, e) => {
                // Covers all declared settings, including those hidden from the grid.
                foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                    // Reading loads the value or its default, and writing it back marks it as set
                    // rather than defaulted. Each write also raises SettingChanging and
                    // PropertyChanged, so listeners see one change per property on every save.
                    this[property.Name] = this[property.Name];
                }
            };
        }
        
        /// <summary>
        /// The one instance that OptionsForm, ResetOptions and SettingsCategoryView work on. A new
        /// Settings() would be a separate instance with its own values in memory and its own saving
        /// hook.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// String setting defaulting to "en". Its General category puts it in the full grid only,
        /// since the Processing page filters by category name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en")]
        [global::System.ComponentModel.CategoryAttribute("General")]
        [global::System.ComponentModel.DescriptionAttribute("The language of the user interface (needs a restart).")]
        public string Language {
            get {
                // The indexer loads the stored values on the first read of any setting and returns
                // the DefaultSettingValue when nothing is stored. The cast expects a string.
                return ((string)(this["Language"]));
            }
            set {
                // The new value stays in memory until Save. Closing OptionsForm without OK reloads
                // the stored value over it.
                this["Language"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false. The bool cast in the getter works because the settings system
        /// converts the "False" default text to the property type.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("General")]
        [global::System.ComponentModel.DescriptionAttribute("Closing the window hides it to the notification area.")]
        public bool HideToTray {
            get {
                return ((bool)(this["HideToTray"]));
            }
            set {
                this["HideToTray"] = value;
            }
        }
        
        /// <summary>
        /// General category, default false. Like every setting here it is user-scoped, so each
        /// user's copy is saved apart from the defaults in the attributes.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("General")]
        [global::System.ComponentModel.DescriptionAttribute("The window closes after each capture.")]
        public bool CloseOnCapture {
            get {
                return ((bool)(this["CloseOnCapture"]));
            }
            set {
                this["CloseOnCapture"] = value;
            }
        }
        
        /// <summary>
        /// Saving category, default false. This setting and the next two form the Saving group in
        /// the full grid.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("Saving")]
        [global::System.ComponentModel.DescriptionAttribute("Ask for the file name before saving a shot.")]
        public bool AskBeforeSave {
            get {
                return ((bool)(this["AskBeforeSave"]));
            }
            set {
                this["AskBeforeSave"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false, so unless the user turns it on, an existing file is not silently
        /// replaced.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("Saving")]
        [global::System.ComponentModel.DescriptionAttribute("Overwrite an existing file without asking.")]
        public bool OverwriteExistingImage {
            get {
                return ((bool)(this["OverwriteExistingImage"]));
            }
            set {
                this["OverwriteExistingImage"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to an empty string rather than null. The meaning the description gives to an
        /// empty value is applied by whatever reads this setting, not here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.ComponentModel.CategoryAttribute("Saving")]
        [global::System.ComponentModel.DescriptionAttribute("The folder for captured images; empty for My Pictures.")]
        public string SaveFolder {
            get {
                return ((string)(this["SaveFolder"]));
            }
            set {
                this["SaveFolder"] = value;
            }
        }
        
        /// <summary>
        /// First of the five Processing-category settings, which are exactly what the Processing
        /// page of GetSettingsView shows. Changing this category string, or the one in OptionsForm,
        /// would drop settings from that page.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.ComponentModel.CategoryAttribute("Processing")]
        [global::System.ComponentModel.DescriptionAttribute("Process the live view images.")]
        public bool EnableImageProcessing {
            get {
                return ((bool)(this["EnableImageProcessing"]));
            }
            set {
                this["EnableImageProcessing"] = value;
            }
        }
        
        /// <summary>
        /// Processing category. Defaults to true, so detection starts on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.ComponentModel.CategoryAttribute("Processing")]
        [global::System.ComponentModel.DescriptionAttribute("Detect faces in the live view.")]
        public bool EnableFaceDetection {
            get {
                return ((bool)(this["EnableFaceDetection"]));
            }
            set {
                this["EnableFaceDetection"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to false, so tracking starts off even though detection starts on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("Processing")]
        [global::System.ComponentModel.DescriptionAttribute("Follow the detected face with a frame.")]
        public bool EnableFaceTracking {
            get {
                return ((bool)(this["EnableFaceTracking"]));
            }
            set {
                this["EnableFaceTracking"] = value;
            }
        }
        
        /// <summary>
        /// Stored as any int, with a default of 20. The 1-100 range appears only in the
        /// description, and nothing in this setter limits it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        [global::System.ComponentModel.CategoryAttribute("Processing")]
        [global::System.ComponentModel.DescriptionAttribute("How far (1-100 %) the face frame moves toward the face on each frame.")]
        public int FaceTrackingSpeed {
            get {
                // The cast expects the int the settings system converted from the "20" default or
                // from the stored text.
                return ((int)(this["FaceTrackingSpeed"]));
            }
            set {
                this["FaceTrackingSpeed"] = value;
            }
        }
        
        /// <summary>
        /// Last setting in the Processing category; defaults to false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("Processing")]
        [global::System.ComponentModel.DescriptionAttribute("Show the face detection settings window at start.")]
        public bool FaceDetectionHelper {
            get {
                return ((bool)(this["FaceDetectionHelper"]));
            }
            set {
                this["FaceDetectionHelper"] = value;
            }
        }
        
        /// <summary>
        /// Voice category; defaults to false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.CategoryAttribute("Voice")]
        [global::System.ComponentModel.DescriptionAttribute("Count down aloud before each capture.")]
        public bool VoiceInformant {
            get {
                return ((bool)(this["VoiceInformant"]));
            }
            set {
                this["VoiceInformant"] = value;
            }
        }
        
        /// <summary>
        /// An int defaulting to 3. The setter takes any value, including zero or a negative one.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        [global::System.ComponentModel.CategoryAttribute("Voice")]
        [global::System.ComponentModel.DescriptionAttribute("The seconds counted down before a capture.")]
        public int CountdownSeconds {
            get {
                return ((int)(this["CountdownSeconds"]));
            }
            set {
                this["CountdownSeconds"] = value;
            }
        }
        
        /// <summary>
        /// Browsable(false) keeps this out of the full grid. It has no Category, so it falls into
        /// the default category and the Processing view leaves it out as well.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public bool LockedMode {
            get {
                return ((bool)(this["LockedMode"]));
            }
            set {
                this["LockedMode"] = value;
            }
        }
        
        /// <summary>
        /// Hidden the same way as LockedMode; defaults to an empty string.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public string LockPassword {
            get {
                return ((string)(this["LockPassword"]));
            }
            set {
                this["LockPassword"] = value;
            }
        }
        
        /// <summary>
        /// Stored as a plain int defaulting to 0 rather than as an enum, so any int can be saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public int ProcessingWindowMode {
            get {
                return ((int)(this["ProcessingWindowMode"]));
            }
            set {
                this["ProcessingWindowMode"] = value;
            }
        }
        
        /// <summary>
        /// Hidden from the grid and user-scoped, so only code or the stored settings file changes
        /// it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("server/version.txt")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public string UpdateUrl {
            get {
                return ((string)(this["UpdateUrl"]));
            }
            set {
                this["UpdateUrl"] = value;
            }
        }
        
        /// <summary>
        /// Read once by the constructor for the error report dialog. Reset or Reload change this
        /// value but not the copy this class has already handed over.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("server/reports/")]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public string ErrorReportUrl {
            get {
                return ((string)(this["ErrorReportUrl"]));
            }
            set {
                this["ErrorReportUrl"] = value;
            }
        }
    }
}
