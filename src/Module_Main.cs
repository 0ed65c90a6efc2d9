/*
 * Static hub shared by the program: it tracks open windows, worker threads and session flags,
 * reads settings from the registry, encrypts and decrypts stored strings with DES, and shows the
 * custom message and question dialogs. The dialog helpers use _mainWindow as the default owner and
 * fall back to its dispatcher on failure; App assigns it as soon as the main window exists.
 * ReadEnvironmentInfo sets the key and IV of the shared DES instance that DecryptData uses, so it
 * has to run before any decryption. Failures are logged to timestamped files by
 * SaveExceptionMessage.
 */
using 밴드등록기.Models;
using 밴드등록기.Windows;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;


namespace 밴드등록기
{
    public class Module_Main
    {
        /// <summary>
        /// WindowClose compares against these references to decide whether a window is hidden,
        /// closed, or closed and cleared.
        /// </summary>
        public static Window _mainWindow { get; set; } = null;
        public static Window _subWindow { get; set; } = null;
        public static Window _extendWindow { get; set; } = null;
        public static Window _writeWindow { get; set; } = null;
        public static Window _setBandListWindow { get; set; } = null;
        public static Window _webBrowserWindow { get; set; } = null;


        public static string hdd()
        {
            try
            {
                // WMI lookup of logical disk C:. Returns its volume serial number, or an empty
                // string after logging when the query fails.
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
                disk.Get();
                return disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception ex)
            {
                SaveExceptionMessage(ex.ToString());
                return string.Empty;
            }
        }

        static public string GetUUID()
        {
            try
            {
                Process proc = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.FileName = @"CMD.exe";
                info.Arguments = @"/C wmic csproduct get UUID";
                info.CreateNoWindow = true;
                proc.StartInfo = info;
                proc.StartInfo.UseShellExecute = false;
                // UseShellExecute must be false for RedirectStandardOutput to take effect.
                proc.StartInfo.RedirectStandardOutput = true;
                proc.Start();
                proc.WaitForExit();

                // The raw output starts with a UUID header line. For output "UUID\r\n1234-ABCD",
                // trimming and removing the header gives "1234-ABCD", and removing dashes gives
                // "1234ABCD".
                string cmdresult = proc.StandardOutput.ReadToEnd().Trim().Replace("UUID", "").Trim().Replace("-", "").Trim();
                return cmdresult;
            }
            catch (Exception ex)
            {
                SaveExceptionMessage(ex.ToString());
                return string.Empty;
            }
        }

        public static string startupPath { get; set; } = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// Begins with a backslash so that it can be appended to a base directory such as
        /// startupPath.
        /// </summary>
        public static string tempPath { get; set; } = "\\" + "Temp";

        /// <summary>
        /// Eight ASCII bytes, the key length DES requires. The same bytes serve as both key and IV.
        /// </summary>
        public static byte[] desKey = Encoding.ASCII.GetBytes("ABCDEFGH");

        public static string homePageUrl { get; set; } = "https://ralletra.co.kr/";

        public static string EncryptData(string Data)
        {
            // Data must not be null, because its Length is read outside the try. An empty string
            // is returned as an empty string without encrypting.
            if (Data.Length == 0)
            {
                return "";
            }
            else
            {
                try
                {
                    DESCryptoServiceProvider objDES = new DESCryptoServiceProvider();
                    MemoryStream objMemoryStream = new MemoryStream();
                    // A new provider is created on each call with desKey as both key and IV, so
                    // this method does not depend on ReadEnvironmentInfo having run.
                    CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, objDES.CreateEncryptor(Module_Main.desKey, Module_Main.desKey), CryptoStreamMode.Write);
                    byte[] byt = System.Text.Encoding.UTF8.GetBytes(Data);

                    objCryptoStream.Write(byt, 0, byt.Length);
                    objCryptoStream.FlushFinalBlock();
                    objCryptoStream.Dispose();

                    // FlushFinalBlock writes the padded final block before the bytes are read out
                    // and returned as Base64.
                    return Convert.ToBase64String(objMemoryStream.ToArray());
                }
                catch (Exception ex)
                {
                    ShowMessageBox("", "데이터 암호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", ex.ToString());
                    return "";
                }
            }
        }

        public static string DecryptData(string Data)
        {
            if (Data.Length == 0)
            {
                return "";
            }
            else
            {
                try
                {
                    MemoryStream objMemoryStream = new MemoryStream();
                    // Uses the shared DES instance. Its Key and IV match EncryptData only after
                    // ReadEnvironmentInfo has assigned desKey to them; before that, the provider
                    // holds its own generated key.
                    CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, DES.CreateDecryptor(), CryptoStreamMode.Write);
                    byte[] byt = Convert.FromBase64String(Data);

                    objCryptoStream.Write(byt, 0, byt.Length);
                    objCryptoStream.FlushFinalBlock();
                    objCryptoStream.Dispose();

                    // GetBuffer returns the whole internal buffer, which can be longer than the
                    // decrypted bytes. The trailing zero bytes decode as NUL characters, and the
                    // Replace removes them.
                    return Encoding.UTF8.GetString(objMemoryStream.GetBuffer()).Replace("\0", "");
                }
                catch (Exception ex)
                {
                    // Invalid Base64 or a padding mismatch ends up here. The exception text is
                    // logged through the Data argument and an empty string is returned.
                    ShowMessageBox("", "데이터 복호화중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", ex.ToString());
                    return "";
                }
            }
        }

        public static readonly string regPath = @"Software\" + "Ralletra" + @"\" + "B사등록기";
        public static readonly string productName = "B사등록기";
        public static EnvironmentInfoType environmentInfo = new EnvironmentInfoType();
        public static DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

        public static void ReadEnvironmentInfo()
        {
            // Any exception abandons the remaining reads without a message, leaving the later
            // fields, the DES key and the receive folder as they were.
            try
            {
                // Each ReadRegKey call gets a fallback value as its third argument. Boolean values
                // are converted with ToString and bool.Parse.
                environmentInfo.LoginIDSaveFlag = bool.Parse(Module_Registry.ReadRegKey(regPath, "LoginIDSaveFlag", true).ToString());

                environmentInfo.AutoLogin = bool.Parse(Module_Registry.ReadRegKey(regPath, "AutoLogin", false).ToString());

                // The fallback is a GUID generated on each call, and this method writes nothing
                // back to the registry.
                environmentInfo.Guid = (string)Module_Registry.ReadRegKey(regPath, "GUID", System.Guid.NewGuid().ToString());

                environmentInfo.ReadAlarmDate = Module_Registry.ReadRegKey(regPath, "ReadAlarmDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).ToString();
                environmentInfo.LoginIDSaveFlag = bool.Parse(Module_Registry.ReadRegKey(regPath, "LoginIDSaveFlag", true).ToString());

                // These assignments must come before the password decryption below, which uses the
                // shared DES instance.
                Module_Main.DES.Key = Module_Main.desKey;
                Module_Main.DES.IV = Module_Main.desKey;

                environmentInfo.LoginID = (string)Module_Registry.ReadRegKey(regPath, "LoginID", "");
                environmentInfo.LoginPassword = DecryptData((string)Module_Registry.ReadRegKey(regPath, "LoginPassword", ""));

                Directory.CreateDirectory(environmentInfo.FileReceivePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The Is...Working checks below only test whether the referenced thread is still alive.
        /// </summary>
        public static Thread loginThread;
        public static Thread fileThread;
        public static Thread workThread;
        public static Thread backWorkThread;
        public static Thread saveThread;
        public static Thread reserveThread;
        public static Thread stateControlThread;
        public static bool IsReserveWorking()
        {
            // A null or finished reserve thread counts as idle. A live one makes the method show a
            // message and return true.
            if (reserveThread != null)
            {
                if (reserveThread.IsAlive)
                {
                    ShowMessageBox("", "예약 작업 대기 중 입니다.");
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// With V at 0, only the work thread is checked. With V equal to 1, the caller is also
        /// blocked when not logged in or not paid. The first failing check shows its message and
        /// returns true.
        /// </summary>
        public static bool IsWorking(int V = 0)
        {
            if (workThread != null)
            {
                if (workThread.IsAlive)
                {
                    ShowMessageBox("", "작업 중 입니다.");
                    return true;
                }
            }

            if (!IsLogin & V == 1)
            {
                ShowMessageBox("", "로그인 후 이용해주세요.");
                return true;
            }

            if (!IsPay & V == 1)
            {
                ShowMessageBox("", "결제 후 이용해주세요.");
                return true;
            }
            return false;
        }
        public static bool IsBackWorking()
        {
            if (backWorkThread != null)
            {
                if (backWorkThread.IsAlive)
                {
                    ShowMessageBox("", "작업 중 입니다.");
                    return true;
                }
            }
            return false;
        }

        public static void WindowClose(Window window)
        {
            // Sub and extend windows are closed through their own dispatcher, so this works from a
            // worker thread. Their fields are not cleared.
            if (window != null && window != _mainWindow)
            {
                if (window == _subWindow)
                    _subWindow.Dispatcher.Invoke(() => { window.Close(); });
                if (window == _extendWindow)
                    _extendWindow.Dispatcher.Invoke(() => { window.Close(); });
            }

            // 메인윈도우는 숨김.
            if (window != null && window == _mainWindow)
            {
                _mainWindow.Hide();
            }
            // 작성밴드윈도우는 파괴.
            else if (window != null && window == _writeWindow)
            {
                _writeWindow.Close();
                _writeWindow = null;
            }
            else if (window != null && window == _webBrowserWindow)
            {
                // Like the write window, the browser and band-list windows are closed and their
                // fields set to null, so the next use has to create a new instance.
                _webBrowserWindow.Close();
                _webBrowserWindow = null;
            }
            else if (window != null && window == _setBandListWindow)
            {
                _setBandListWindow.Close();
                _setBandListWindow = null;
            }
        }

        public static bool IsYesNo = false;
        public static bool IsLogin = false;
        public static bool IsWorkStop = false;
        public static BankInformation bankInformation = new BankInformation();
        public static MyInfo MyInfo = new MyInfo();
        public static bool IsFirst = true;
        /// <summary>
        /// Starts as true, so IsWorking(1) blocks on payment only after something sets it to false.
        /// </summary>
        public static bool IsPay = true;

        public static string StartDateTime = "";
        public static string EndDateTime = "";

        public static bool GetOverlapStatus()
        {
            try
            {
                // GetProcessesByName matches process names, so the result includes this process; a
                // count above one means another copy is running. A failure also returns true,
                // which makes App shut down.
                Process[] arrProcess = Process.GetProcessesByName(System.Windows.Forms.Application.ProductName);

                // 실행중인지 체크
                if (arrProcess.GetLength(0) > 1)
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                SaveExceptionMessage(ex.ToString());
                return true;
            }
        }

        public static void YesNo(string Type)
        {
            // Only the exact strings "Yes" and "No" change IsYesNo. Any other value leaves it as
            // it was.
            if (Type == "No")
                IsYesNo = false;
            if (Type == "Yes")
                IsYesNo = true;
        }

        public static void WindowMiniMize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }

        public static void SaveExceptionMessage(string text)
        {
            try
            {
                Debug.WriteLine("SaveExceptionMessage::" + text);
                // Writes one file per second, named yyyyMMddHHmmss.txt, in the Exception folder
                // under startupPath. Two calls in the same second overwrite each other, and a
                // missing folder makes the write fail silently.
                File.WriteAllBytes(startupPath + "\\Exception\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt", Encoding.UTF8.GetBytes(text));
            }
            catch { }
        }

        public static string Pay_key = "";
        public static string Product_Price = "";
        public static string ProductName = "밴드등록기";
        public static Windows.Win_WebBrowser webBrowserView = null;

        public static void ShowQuestionBox(string Title, string Prompt, string Data = null, Window OwnerWindow = null)
        {
            // A non-empty Data is logged to the exception folder before the dialog is shown.
            if (!string.IsNullOrEmpty(Data))
                SaveExceptionMessage(Data);
            try
            {
                Windows.Win_QuestionBox win_QuestionBox = new Windows.Win_QuestionBox();

                // The owner is the given window, otherwise the main window. When neither exists,
                // the box is centred on the screen.
                if (OwnerWindow != null)
                    win_QuestionBox.Owner = OwnerWindow;
                else if (_mainWindow != null)
                    win_QuestionBox.Owner = _mainWindow;
                else
                    win_QuestionBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (!string.IsNullOrEmpty(Title))
                    win_QuestionBox.Title = Title;
                else
                    win_QuestionBox.Title = productName;

                // The title label keeps its designer content when Title is empty. It gets the
                // fixed caption only if that content is also empty.
                if (!string.IsNullOrEmpty(Title))
                    win_QuestionBox.Label_Title.Content = Title;

                if (string.IsNullOrEmpty(win_QuestionBox.Label_Title.Content.ToString()))
                    win_QuestionBox.Label_Title.Content = "B사 등록기";

                // Both branches show the full Prompt: a single-line prompt splits into one piece
                // equal to Prompt, and a multi-line prompt is assigned whole.
                var data = Prompt.Split('\n');
                if (data.Length == 1)
                {
                    win_QuestionBox.Description_Label1.Text = data[0];
                }
                else
                {
                    win_QuestionBox.Description_Label1.Text = Prompt;
                }
                // Topmost keeps the box above other windows, and ShowDialog blocks the caller
                // until the box closes.
                win_QuestionBox.Topmost = true;
                win_QuestionBox.ShowDialog();
            }
            catch (Exception ex)
            {
                // If the custom box cannot be built or shown, a plain WinForms box with the prompt
                // is shown through the main window's dispatcher.
                _mainWindow.Dispatcher.Invoke(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                });
            }
        }

        /// <summary>
        /// Same logging, ownership, title and fallback rules as ShowQuestionBox, using
        /// Win_MessageBox.
        /// </summary>
        public static void ShowMessageBox(string Title, string Prompt, string Data = null, Window OwnerWindow = null, int n=0)
        {
            if (!string.IsNullOrEmpty(Data))
                SaveExceptionMessage(Data);

            try
            {
                Windows.Win_MessageBox win_MessageBox = new Windows.Win_MessageBox();

                if (OwnerWindow != null)
                    win_MessageBox.Owner = OwnerWindow;
                else if (_mainWindow != null)
                    win_MessageBox.Owner = _mainWindow;
                else
                    win_MessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                if (!string.IsNullOrEmpty(Title))
                    win_MessageBox.Title = Title;
                else
                    win_MessageBox.Title = productName;

                if (!string.IsNullOrEmpty(Title))
                    win_MessageBox.Label_Title.Content = Title;

                if (string.IsNullOrEmpty(win_MessageBox.Label_Title.Content.ToString()))
                    win_MessageBox.Label_Title.Content = "B사 등록기";

                var data = Prompt.Split('\n');
                if (data.Length == 1)
                {
                    win_MessageBox.Description_Label1.Text = data[0];
                }
                else
                {
                    win_MessageBox.Description_Label1.Text = Prompt;
                }

                win_MessageBox.Topmost = true;
                win_MessageBox.ShowDialog();
            }
            catch (Exception ex)
            {
                _mainWindow.Dispatcher.Invoke(() =>
                {
                    System.Windows.Forms.MessageBox.Show(Prompt);
                });
            }
        }

        //// 파일 불러오기
        public static List<string> OpenFile(string excepMsg, bool isImportLocal = false)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                // The CSV filter applies only to local imports; otherwise any file can be picked.
                if (isImportLocal)
                {
                    dialog.Filter = "허용파일 (*csv)|*.csv";
                }

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Encoding encoding = Encoding.UTF8;
                    if(isImportLocal)
                    {
                        // Local CSV imports are decoded with Encoding.Default; all other files are
                        // decoded as UTF-8.
                        encoding = Encoding.Default;
                    }

                    System.IO.FileStream fs = new System.IO.FileStream(dialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.StreamReader Sr = new System.IO.StreamReader(fs, encoding);

                    string str = "";
                    List<string> 가져온파일들 = new List<string>();
                    // Every line, including empty ones, is collected until ReadLine returns null
                    // at end of file.
                    while (str != null)
                    {
                        str = Sr.ReadLine();
                        if (str != null)
                            가져온파일들.Add(str);
                    }

                    // Closing the reader also closes the underlying FileStream.
                    Sr.Close();

                    return 가져온파일들;
                }
                else
                {
                    // Cancelling the dialog returns null, just as a failure does, so callers
                    // cannot tell the two apart.
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The caller's excepMsg is shown; the exception itself is not logged.
                _mainWindow.Dispatcher.Invoke(() =>
                {
                    ShowMessageBox("", excepMsg);
                });
                return null;
            }
        }
    }
}
