/*
 * Registers the running executable under the current user's FEATURE_BROWSER_EMULATION key so its
 * WebBrowser controls use the emulation value set here; any registry failure is logged and
 * ignored.
 */
using System.Diagnostics;
using Microsoft.Win32;

namespace 밴드등록기.Helper
{
    public static class InternetBrowser
    {
        private const string emulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
        private const int ie11Emulation = 11001;

        /// <summary>
        /// 이 실행파일의 WebBrowser 컨트롤이 IE 11 모드로 동작하도록 현재 사용자 레지스트리에 설정
        /// </summary>
        public static void SetBrowserEmulationVersion()
        {
            try
            {
                // ProcessName has no extension, so ".exe" is added to form the value name; a
                // renamed executable registers under its new name.
                string exeName = Process.GetCurrentProcess().ProcessName + ".exe";
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(emulationKey))
                {
                    key.SetValue(exeName, ie11Emulation, RegistryValueKind.DWord);
                }
            }
            catch (System.Exception ex)
            {
                Module_Main.SaveExceptionMessage(ex.ToString());
            }
        }
    }
}
