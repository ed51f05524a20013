namespace BellaTra.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org" +
            "/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>" +
            "Pacific/Apia</string>\r\n  <string>Pacific/Midway</string>\r\n  <string>Pacific/Niu" +
            "e</string>\r\n  <string>Pacific/Pago_Pago</string>\r\n  <string>Pacific/Fakaofo</str" +
            "ing>\r\n  <string>Pacific/Honolulu</string>\r\n  <string>Pacific/Johnston</string>\r\n" +
            "  <string>Pacific/Rarotonga</string>\r\n  <string>Pacific/Tahiti</string>\r\n  <strin" +
            "g>Pacific/Marquesas</string>\r\n  <string>America/Anchorage</string>\r\n  <string>Pa" +
            "cific/Gambier</string>\r\n  <string>America/Los_Angeles</string>\r\n  <string>Americ" +
            "a/Tijuana</string>\r\n  <string>America/Vancouver</string>\r\n  <string>America/Whiteh" +
            "orse</string>\r\n  <string>Pacific/Pitcairn</string>\r\n  <string>America/Dawson_Creek" +
            "</string>\r\n  <string>America/Denver</string>\r\n  <string>America/Edmonton</string>" +
            "\r\n  <string>America/Hermosillo</string>\r\n  <string>America/Mazatlan</string>\r\n  <" +
            "string>America/Phoenix</string>\r\n  <string>America/Yellowknife</string>\r\n  <string" +
            ">America/Belize</string>\r\n  <string>America/Chicago</string>\r\n  <string>America/C" +
            "osta_Rica</string>\r\n  <string>America/El_Salvador</string>\r\n  <string>America/Guat" +
            "emala</string>\r\n  <string>America/Managua</string>\r\n  <string>America/Mexico_City<" +
            "/string>\r\n  <string>America/Regina</string>\r\n  <string>America/Tegucigalpa</string" +
            ">\r\n  <string>America/Winnipeg</string>\r\n  <string>Pacific/Easter</string>\r\n  <strin" +
            "g>Pacific/Galapagos</string>\r\n  <string>America/Bogota</string>\r\n  <string>America" +
            "/Cayman</string>\r\n  <string>America/Grand_Turk</string>\r\n  <string>America/Guayaqu" +
            "il</string>\r\n  <string>America/Havana</string>\r\n  <string>America/Iqaluit</string>" +
            "\r\n  <string>America/Jamaica</string>\r\n  <string>America/Lima</string>\r\n  <string>A" +
            "merica/Montreal</string>\r\n  <string>US/Eastern</string>\r\n  <string>America/Nassau" +
            "</string>\r\n  <string>America/New_York</string>\r\n  <string>America/Panama</string>\r" +
            "\n  <string>America/Port-au-Prince</string>\r\n  <string>America/Toronto</string>\r\n  " +
            "<string>America/Caracas</string>\r\n  <string>America/Anguilla</string>\r\n  <string>A" +
            "merica/Antigua</string>\r\n  <string>America/Aruba</string>\r\n  <string>America/Asunci" +
            "on</string>\r\n  <string>America/Barbados</string>\r\n  <string>America/Boa_Vista</strin" +
            "g>\r\n  <string>America/Campo_Grande</string>\r\n  <string>America/Cuiaba</string>\r\n  <s" +
            "tring>America/Curacao</string>\r\n  <string>America/Dominica</string>\r\n  <string>Ame" +
            "rica/Grenada</string>\r\n  <string>America/Guadeloupe</string>\r\n  <string>America/Guy" +
            "ana</string>\r\n  <string>America/Halifax</string>\r\n  <string>America/La_Paz</string>\r" +
            "\n  <string>America/Manaus</string>\r\n  <string>America/Martinique</string>\r\n  <stri" +
            "ng>America/Montserrat</string>\r\n  <string>America/Port_of_Spain</string>\r\n  <string" +
            ">America/Porto_Velho</string>\r\n  <string>America/Puerto_Rico</string>\r\n  <string>Ame" +
            "rica/Rio_Branco</string>\r\n  <string>America/Santiago</string>\r\n  <string>America/San" +
            "to_Domingo</string>\r\n  <string>America/St_Kitts</string>\r\n  <string>America/St_Lucia" +
            "</string>\r\n  <string>America/St_Thomas</string>\r\n  <string>America/St_Vincent</strin" +
            "g>\r\n  <string>America/Thule</string>\r\n  <string>America/Tortola</string>\r\n  <string>" +
            "Antarctica/Palmer</string>\r\n  <string>Atlantic/Bermuda</string>\r\n  <string>Atlantic/" +
            "Stanley</string>\r\n  <string>America/St_Johns</string>\r\n  <string>America/Araguaina</string>\r\n" +
            "  <string>America/Argentina/Buenos_Aires</string>\r\n  <string>America/Bahia</string>\r" +
            "\n  <string>America/Belem</string>\r\n  <string>America/Cayenne</string>\r\n  <string>Amer" +
            "ica/Fortaleza</string>\r\n  <string>America/Godthab</string>\r\n  <string>America/Maceio" +
            "</string>\r\n  <string>America/Miquelon</string>\r\n  <string>America/Montevideo</string>" +
            "\r\n  <string>America/Paramaribo</string>\r\n  <string>America/Recife</string>\r\n  <strin" +
            "g>America/Sao_Paulo</string>\r\n  <string>Antarctica/Rothera</string>\r\n  <string>Americ" +
            "a/Noronha</string>\r\n  <string>Atlantic/South_Georgia</string>\r\n  <string>America/Score" +
            "sbysund</string>\r\n  <string>Atlantic/Azores</string>\r\n  <string>Atlantic/Cape_Verde</" +
            "string>\r\n  <string>Africa/Abidjan</string>\r\n  <string>Africa/Accra</string>\r\n  <string" +
            ">Africa/Bamako</string>\r\n  <string>Africa/Banjul</string>\r\n  <string>Africa/Bissau</s" +
            "tring>\r\n  <string>Africa/Casablanca</string>\r\n  <string>Africa/Conakry</string>\r\n  <s" +
            "tring>Africa/Dakar</string>\r\n  <string>Africa/El_Aaiun</string>\r\n  <string>Africa/Frees" +
            "town</string>\r\n  <string>Africa/Lome</string>\r\n  <string>Africa/Monrovia</string>\r\n  <" +
            "string>Africa/Nouakchott</string>\r\n  <string>Africa/Ouagadougou</string>\r\n  <string>A" +
            "frica/Sao_Tome</string>\r\n  <string>America/Danmarkshavn</string>\r\n  <string>Atlantic/C" +
            "anary</string>\r\n  <string>Atlantic/Faroe</string>\r\n  <string>Atlantic/Reykjavik</strin" +
            "g>\r\n  <string>Atlantic/St_Helena</string>\r\n  <string>Etc/GMT</string>\r\n  <string>Eur" +
            "ope/Dublin</string>\r\n  <string>Europe/Lisbon</string>\r\n  <string>Europe/London</strin" +
            "g>\r\n  <string>Africa/Algiers</string>\r\n  <string>Africa/Bangui</string>\r\n  <string>Afr" +
            "ica/Brazzaville</string>\r\n  <string>Africa/Ceuta</string>\r\n  <string>Africa/Douala</st" +
            "ring>\r\n  <string>Africa/Kinshasa</string>\r\n  <string>Africa/Lagos</string>\r\n  <string" +
            ">Africa/Libreville</string>\r\n  <string>Africa/Luanda</string>\r\n  <string>Africa/Malabo</" +
            "string>\r\n  <string>Africa/Ndjamena</string>\r\n  <string>Africa/Niamey</string>\r\n  <stri" +
            "ng>Africa/Porto-Novo</string>\r\n  <string>Africa/Tunis</string>\r\n  <string>Africa/Windh" +
            "oek</string>\r\n  <string>Europe/Amsterdam</string>\r\n  <string>Europe/Andorra</string>\r\n " +
            " <string>Europe/Belgrade</string>\r\n  <string>Europe/Berlin</string>\r\n  <string>Europe" +
            "/Brussels</string>\r\n  <string>Europe/Budapest</string>\r\n  <string>Europe/Copenhagen</" +
            "string>\r\n  <string>Europe/Gibraltar</string>\r\n  <string>Europe/Luxembourg</string>\r\n " +
            " <string>Europe/Madrid</string>\r\n  <string>Europe/Malta</string>\r\n  <string>Europe/Mona" +
            "co</string>\r\n  <string>Europe/Oslo</string>\r\n  <string>Europe/Paris</string>\r\n  <string" +
            ">Europe/Prague</string>\r\n  <string>Europe/Rome</string>\r\n  <string>Europe/Stockholm</s" +
            "tring>\r\n  <string>Europe/Tirane</string>\r\n  <string>Europe/Vaduz</string>\r\n  <string>E" +
            "urope/Vienna</string>\r\n  <string>Europe/Warsaw</string>\r\n  <string>Europe/Zurich</strin" +
            "g>\r\n  <string>Africa/Blantyre</string>\r\n  <string>Africa/Bujumbura</string>\r\n  <string" +
            ">Africa/Cairo</string>\r\n  <string>Africa/Gaborone</string>\r\n  <string>Africa/Harare</st" +
            "ring>\r\n  <string>Africa/Johannesburg</string>\r\n  <string>Africa/Kigali</string>\r\n  <str" +
            "ing>Africa/Lubumbashi</string>\r\n  <string>Africa/Lusaka</string>\r\n  <string>Africa/Maputo" +
            "</string>\r\n  <string>Africa/Maseru</string>\r\n  <string>Africa/Mbabane</string>\r\n  <str" +
            "ing>Africa/Tripoli</string>\r\n  <string>Asia/Amman</string>\r\n  <string>Asia/Beirut</stri" +
            "ng>\r\n  <string>Asia/Damascus</string>\r\n  <string>Asia/Gaza</string>\r\n  <string>Asia/Jer" +
            "usalem</string>\r\n  <string>Asia/Nicosia</string>\r\n  <string>Europe/Athens</string>\r\n  <" +
            "string>Europe/Bucharest</string>\r\n  <string>Europe/Chisinau</string>\r\n  <string>Europe/H" +
            "elsinki</string>\r\n  <string>Europe/Istanbul</string>\r\n  <string>Europe/Kaliningrad</stri" +
            "ng>\r\n  <string>Europe/Kiev</string>\r\n  <string>Europe/Minsk</string>\r\n  <string>Europe/Ri" +
            "ga</string>\r\n  <string>Europe/Sofia</string>\r\n  <string>Europe/Tallinn</string>\r\n  <string>" +
            "Europe/Vilnius</string>\r\n  <string>Africa/Addis_Ababa</string>\r\n  <string>Africa/Asmara<" +
            "/string>\r\n  <string>Africa/Dar_es_Salaam</string>\r\n  <string>Africa/Djibouti</string>\r\n " +
            " <string>Africa/Kampala</string>\r\n  <string>Africa/Khartoum</string>\r\n  <string>Africa/Mo" +
            "gadishu</string>\r\n  <string>Africa/Nairobi</string>\r\n  <string>Antarctica/Syowa</string>" +
            "\r\n  <string>Asia/Aden</string>\r\n  <string>Asia/Baghdad</string>\r\n  <string>Asia/Bahrain</" +
            "string>\r\n  <string>Asia/Kuwait</string>\r\n  <string>Asia/Qatar</string>\r\n  <string>Asia/Riy" +
            "adh</string>\r\n  <string>Europe/Moscow</string>\r\n  <string>Europe/Samara</string>\r\n  <string>Indi" +
            "an/Antananarivo</string>\r\n  <string>Indian/Comoro</string>\r\n  <string>Indian/Mayotte</s" +
            "tring>\r\n  <string>Asia/Tehran</string>\r\n  <string>Asia/Baku</string>\r\n  <string>Asia/Du" +
            "bai</string>\r\n  <string>Asia/Muscat</string>\r\n  <string>Asia/Tbilisi</string>\r\n  <strin" +
            "g>Asia/Yerevan</string>\r\n  <string>Indian/Mahe</string>\r\n  <string>Indian/Mauritius</s" +
            "tring>\r\n  <string>Indian/Reunion</string>\r\n  <string>Asia/Kabul</string>\r\n  <string>Antar" +
            "ctica/Mawson</string>\r\n  <string>Asia/Aqtau</string>\r\n  <string>Asia/Aqtobe</string>\r\n" +
            "  <string>Asia/Ashgabat</string>\r\n  <string>Asia/Dushanbe</string>\r\n  <string>Asia/Karac" +
            "hi</string>\r\n  <string>Asia/Tashkent</string>\r\n  <string>Asia/Yekaterinburg</string>\r\n " +
            " <string>Indian/Kerguelen</string>\r\n  <string>Indian/Maldives</string>\r\n  <string>Asia/C" +
            "alcutta</string>\r\n  <string>Asia/Colombo</string>\r\n  <string>Asia/Katmandu</string>\r\n  " +
            "<string>Antarctica/Vostok</string>\r\n  <string>Asia/Almaty</string>\r\n  <string>Asia/Bishk" +
            "ek</string>\r\n  <string>Asia/Dhaka</string>\r\n  <string>Asia/Omsk</string>\r\n  <string>Asia" +
            "/Thimphu</string>\r\n  <string>Indian/Chagos</string>\r\n  <string>Asia/Rangoon</string>\r\n " +
            " <string>Indian/Cocos</string>\r\n  <string>Antarctica/Davis</string>\r\n  <string>Asia/Bangk" +
            "ok</string>\r\n  <string>Asia/Hovd</string>\r\n  <string>Asia/Jakarta</string>\r\n  <string>A" +
            "sia/Krasnoyarsk</string>\r\n  <string>Asia/Phnom_Penh</string>\r\n  <string>Asia/Saigon</stri" +
            "ng>\r\n  <string>Asia/Vientiane</string>\r\n  <string>Indian/Christmas</string>\r\n  <string>Ant" +
            "arctica/Casey</string>\r\n  <string>Asia/Brunei</string>\r\n  <string>Asia/Choibalsan</string" +
            ">\r\n  <string>Asia/Hong_Kong</string>\r\n  <string>Asia/Irkutsk</string>\r\n  <string>Asia/Kual" +
            "a_Lumpur</string>\r\n  <string>Asia/Macau</string>\r\n  <string>Asia/Makassar</string>\r\n  <" +
            "string>Asia/Manila</string>\r\n  <string>Asia/Shanghai</string>\r\n  <string>Asia/Singapore</" +
            "string>\r\n  <string>Asia/Taipei</string>\r\n  <string>Asia/Ulaanbaatar</string>\r\n  <string" +
            ">Australia/Perth</string>\r\n  <string>Asia/Dili</string>\r\n  <string>Asia/Jayapura</string" +
            ">\r\n  <string>Asia/Pyongyang</string>\r\n  <string>Asia/Seoul</string>\r\n  <string>Asia/Toky" +
            "o</string>\r\n  <string>Asia/Yakutsk</string>\r\n  <string>Pacific/Palau</string>\r\n  <stri" +
            "ng>Australia/Adelaide</string>\r\n  <string>Australia/Darwin</string>\r\n  <string>Antarct" +
            "ica/DumontDUrville</string>\r\n  <string>Asia/Vladivostok</string>\r\n  <string>Australia/" +
            "Brisbane</string>\r\n  <string>Australia/Hobart</string>\r\n  <string>Australia/Sydney</stri" +
            "ng>\r\n  <string>Pacific/Guam</string>\r\n  <string>Pacific/Port_Moresby</string>\r\n  <string" +
            ">Pacific/Saipan</string>\r\n  <string>Pacific/Truk</string>\r\n  <string>Asia/Kamchatka</stri" +
            "ng>\r\n  <string>Asia/Magadan</string>\r\n  <string>Pacific/Efate</string>\r\n  <string>Pa" +
            "cific/Guadalcanal</string>\r\n  <string>Pacific/Kosrae</string>\r\n  <string>Pacific/Noume" +
            "a</string>\r\n  <string>Pacific/Ponape</string>\r\n  <string>Pacific/Norfolk</string>\r\n  " +
            "<string>Pacific/Auckland</string>\r\n  <string>Pacific/Fiji</string>\r\n  <string>Pacific/F" +
            "unafuti</string>\r\n  <string>Pacific/Kwajalein</string>\r\n  <string>Pacific/Majuro</stri" +
            "ng>\r\n  <string>Pacific/Nauru</string>\r\n  <string>Pacific/Tarawa</string>\r\n  <string>Pa" +
            "cific/Wake</string>\r\n  <string>Pacific/Wallis</string>\r\n  <string>Pacific/Enderbury</st" +
            "ring>\r\n  <string>Pacific/Tongatapu</string>\r\n  <string>Pacific/Kiritimati</string>\r\n</Arr" +
            "ayOfString>")]
        public global::System.Collections.Specialized.StringCollection TimezonesAPI {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["TimezonesAPI"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoLogin {
            get {
                return ((bool)(this["AutoLogin"]));
            }
            set {
                this["AutoLogin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MinimizeToTray {
            get {
                return ((bool)(this["MinimizeToTray"]));
            }
            set {
                this["MinimizeToTray"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle WindowPosition {
            get {
                return ((global::System.Drawing.Rectangle)(this["WindowPosition"]));
            }
            set {
                this["WindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public int TaskViewSize {
            get {
                return ((int)(this["TaskViewSize"]));
            }
            set {
                this["TaskViewSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowTaskView {
            get {
                return ((bool)(this["ShowTaskView"]));
            }
            set {
                this["ShowTaskView"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUserName {
            get {
                return ((string)(this["LastUserName"]));
            }
            set {
                this["LastUserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastToken {
            get {
                return ((string)(this["LastToken"]));
            }
            set {
                this["LastToken"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowTaskDetails {
            get {
                return ((bool)(this["ShowTaskDetails"]));
            }
            set {
                this["ShowTaskDetails"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CloseToTray {
            get {
                return ((bool)(this["CloseToTray"]));
            }
            set {
                this["CloseToTray"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EuroDates {
            get {
                return ((bool)(this["EuroDates"]));
            }
            set {
                this["EuroDates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InstallationReported {
            get {
                return ((bool)(this["InstallationReported"]));
            }
            set {
                this["InstallationReported"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long SignupsToReport {
            get {
                return ((long)(this["SignupsToReport"]));
            }
            set {
                this["SignupsToReport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForUpdates {
            get {
                return ((bool)(this["CheckForUpdates"]));
            }
            set {
                this["CheckForUpdates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime LastUpdateCheck {
            get {
                return ((global::System.DateTime)(this["LastUpdateCheck"]));
            }
            set {
                this["LastUpdateCheck"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection IgnoreUpdate {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["IgnoreUpdate"]));
            }
            set {
                this["IgnoreUpdate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MinimizeToolTipShowed {
            get {
                return ((bool)(this["MinimizeToolTipShowed"]));
            }
            set {
                this["MinimizeToolTipShowed"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long FailedQueueItems {
            get {
                return ((long)(this["FailedQueueItems"]));
            }
            set {
                this["FailedQueueItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long AddedQueueItems {
            get {
                return ((long)(this["AddedQueueItems"]));
            }
            set {
                this["AddedQueueItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public long CompletedQueueItems {
            get {
                return ((long)(this["CompletedQueueItems"]));
            }
            set {
                this["CompletedQueueItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyServer {
            get {
                return ((string)(this["ProxyServer"]));
            }
            set {
                this["ProxyServer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ProxyRequiresLogin {
            get {
                return ((bool)(this["ProxyRequiresLogin"]));
            }
            set {
                this["ProxyRequiresLogin"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUsername {
            get {
                return ((string)(this["ProxyUsername"]));
            }
            set {
                this["ProxyUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword {
            get {
                return ((string)(this["ProxyPassword"]));
            }
            set {
                this["ProxyPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public byte ProxyMode {
            get {
                return ((byte)(this["ProxyMode"]));
            }
            set {
                this["ProxyMode"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.welrevo.example/")]
        public string ApiUrl {
            get {
                return ((string)(this["ApiUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://updates.example/windows/changes.txt")]
        public string UpdateUrl {
            get {
                return ((string)(this["UpdateUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.bugreports.example/pdtv_bug/")]
        public string BugReportUrl {
            get {
                return ((string)(this["BugReportUrl"]));
            }
        }
    }
}
