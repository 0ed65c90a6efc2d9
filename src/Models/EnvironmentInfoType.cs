/*
 * Holds the application's settings and saved login details, and writes each one to the current
 * user's registry under Module_Main.regPath as soon as its setter runs. Each setter stores the
 * field first and then passes the property's new value to Module_Registry.WriteRegKey. That method
 * returns false on failure, and the result is ignored here, so a failed write leaves memory and
 * registry holding different values. Only LoginIDSaveFlag also raises a change notification, so a
 * bound view picks up changes to the other settings only if it rereads them.
 */
using System;

namespace 밴드등록기.Models
{
    public class EnvironmentInfoType : ObservableObject
    {

        /// <summary>
        /// Public backing field: assigning it directly skips the registry write that the Guid
        /// setter performs.
        /// </summary>
        public string _Guid;

        public string Guid
        {
            get { return _Guid; }

            set
            {
                _Guid = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "Guid", Guid);
            }
        }
        private bool _LoginIDSaveFlag;

        public bool LoginIDSaveFlag
        {
            get { return _LoginIDSaveFlag; }

            set
            {
                _LoginIDSaveFlag = value;
                // RegistryKey.SetValue stores a bool as a string value, so it is read back as
                // "True" or "False" text rather than a number.
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "LoginIDSaveFlag", LoginIDSaveFlag);
                OnPropertyChanged("LoginIDSaveFlag");
            }
        }

        /// <summary>
        /// Field initializers such as this true are not written to the registry; a value reaches it
        /// only once the setter is called.
        /// </summary>
        private bool _AutoStart = true;
        public bool AutoStart
        {
            get { return _AutoStart; }

            set
            {
                _AutoStart = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "AutoStart", AutoStart);
            }
        }


        private bool _Auto3DayAlarm = true;
        public bool Auto3DayAlarm
        {
            get { return _Auto3DayAlarm; }

            set
            {
                _Auto3DayAlarm = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "Auto3DayAlarm", Auto3DayAlarm);
            }
        }
        private bool _AutoOrgnExpandAll;
        public bool AutoOrgnExpandAll
        {
            get { return _AutoOrgnExpandAll; }

            set
            {
                _AutoOrgnExpandAll = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "AutoOrgnExpandAll", AutoOrgnExpandAll);
            }
        }


        private bool _AutoLogin = false;
        public bool AutoLogin
        {
            get { return _AutoLogin; }

            set
            {
                _AutoLogin = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "AutoLogin", AutoLogin);
            }
        }
        private string _ReadAlarmDate;
        public string ReadAlarmDate
        {
            get { return _ReadAlarmDate; }

            set
            {
                _ReadAlarmDate = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "ReadAlarmDate", ReadAlarmDate);
            }
        }




        /// <summary>
        /// Unlike the other settings, this auto-property is never written to the registry.
        /// </summary>
        public string FileReceivePath { get; set; }

        private string _LoginID = "";

        public string LoginID
        {
            get { return _LoginID; }

            set
            {
                _LoginID = value;
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "LoginID", LoginID);
            }
        }
        private string _LoginPassword = "";

        public string LoginPassword
        {
            get { return _LoginPassword; }

            set
            {
                _LoginPassword = value;
                // The registry receives the output of Module_Main.EncryptData, while the getter
                // returns the unmodified value held in memory.
                밴드등록기.Module_Registry.WriteRegKey(Module_Main.regPath, "LoginPassword", Module_Main.EncryptData(LoginPassword));
            }
        }
    }

}
