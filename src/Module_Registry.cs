using System;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace 밴드등록기
{
    internal static class Module_Registry
    {
        /// <summary>
        /// Registers a URL protocol under HKEY_CLASSES_ROOT whose open command starts this
        /// executable with the invoked link as its argument. Any failure, such as missing rights to
        /// write there, is silently ignored.
        /// </summary>
        public static void ClassesWriteRegKey()
        {
            try
            {
                Microsoft.Win32.RegistryKey oRKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("이메일발송기");
                // An empty "URL Protocol" value is what marks the key as a protocol handler.
                oRKey.SetValue("URL Protocol", ""); // write
                oRKey.Close();

                oRKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("이메일발송기\\shell");
                oRKey.Close();
                oRKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("이메일발송기\\shell\\open");
                oRKey.Close();
                oRKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("이메일발송기\\shell\\open\\command");
                String location = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Quoting the path keeps spaces in it intact. The shell replaces %1 with the link
                // that was opened.
                oRKey.SetValue("", "\"" + location + "\" \"%1\"");
                oRKey.Close();
                Microsoft.Win32.Registry.ClassesRoot.Close();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// read value from registry
        /// If specified SubKey or KeyName is not exist, DefaultValue will be returned
        /// </summary>
        /// <param name="KeyString">SubKey, which to open or to create</param>
        /// <param name="KeyName">KeyName</param>
        /// <param name="DefaultValue">defined value if SubKey or KeyName is not exist</param>
        /// <returns></returns>
        public static object ReadRegKey(string KeyString, string KeyName, object DefaultValue)
        {
            // Returns the stored value, or DefaultValue when none exists or an error occurs.
            Object Value = null;

            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyString))
                {
                    Value = key.GetValue(KeyName);

                    // A missing value is created with the default so later reads find it. A null
                    // DefaultValue makes SetValue throw, which falls into the catch below.
                    if (Value == null)
                    {
                        key.SetValue(KeyName, DefaultValue);
                        Value = DefaultValue;
                    }
                }
                Microsoft.Win32.Registry.CurrentUser.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, and the default is returned without being stored.
                MessageBox.Show(ex.ToString());
                return DefaultValue;
            }

            return Value;
        }

        /// <summary>
        /// write value to registry
        /// If specified SubKey or KeyName is not exist, SubKey or KeyName newly will be created
        /// </summary>
        /// <param name="KeyString">SubKey, which to open or to create</param>
        /// <param name="KeyName">KeyName to write</param>
        /// <param name="KeyValue">KeyValue to write</param>
        /// <returns>True:Success</returns>
        public static bool WriteRegKey(string KeyString, string KeyName, Object KeyValue)
        {
            try
            {
                // Creates the subkey if absent. Any failure is reported only through the false
                // result.
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyString))
                    key.SetValue(KeyName, KeyValue);

                Microsoft.Win32.Registry.CurrentUser.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// delete registry
        /// </summary>
        /// <param name="KeyString">SubKey, which to open or to create</param>
        /// <param name="KeyName">KeyName to delete</param>
        /// <returns>True:Success</returns>
        public static bool DeleteRegKey(string KeyString, string KeyName)
        {
            try
            {
                // Returns false when the subkey is missing, because OpenSubKey then yields null.
                // It also returns false when the value is missing, because DeleteValue then
                // throws.
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyString, true))
                    key.DeleteValue(KeyName);
                Microsoft.Win32.Registry.CurrentUser.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }
    } // end of Class
} // end of namespace
