/*
 * Uploads and downloads a single logic file to and from a device over FTP through the WinINet API.
 * Each public transfer first calls execConnect, which opens a session and a passive connection on
 * port 21 and stores both handles in instance fields. It then does one binary transfer against the
 * fixed remote name "logic" and calls execClose, whether or not connecting succeeded. Failures are
 * shown in a message box with the Win32 error code and its text from getFormatMessage, and the
 * method returns false.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LDProgrammer
{
    class clsftp_win32
    {
        #region インポートDLL
        [DllImport("wininet.dll", EntryPoint="InternetOpen", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern IntPtr InternetOpen(
            String strAppName,
            uint uiAccessType,
            String strProxy,
            String strProxyBypass,
            uint uiFlags
            );

        [DllImport("wininet.dll", EntryPoint="InternetConnect", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern IntPtr InternetConnect(
            IntPtr ulInternet,
            String strServer,
            uint uiPort,
            String strUser,
            String strPassword,
            uint uiService,
            uint uiFlags,
            uint uiContext
            );

        [DllImport("wininet.dll", EntryPoint="FtpPutFile", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern bool FtpPutFile(
            IntPtr ulConnect,
            String strLocalFile,
            String strRemoteFile,
            uint uiFlags,
            uint uiContext
            );

        [DllImport("wininet.dll", EntryPoint="FtpGetFile", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern bool FtpGetFile(
            IntPtr ulConnect,
            String strRemoteFile,
            String strLocalFile,
            bool bFailIfExist,
            uint uiFlagsAndAttributes,
            uint uiFlags,
            uint uiContext
            );
		
        [DllImport("wininet.dll", EntryPoint="InternetCloseHandle", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern bool InternetCloseHandle(
            IntPtr ulInternet
            );
		
        #endregion

        #region インポートDLL(ERROR CODE取得)
        [DllImport("kernel32.dll", EntryPoint="FormatMessage", CharSet=CharSet.Auto, SetLastError=true)]
        private static extern int FormatMessage(
            FormatMessageOptions flags,
            IntPtr source,
            int messageId,
            int langId,
            StringBuilder buffer,
            int size,
            IntPtr arguments
            );

        [DllImport("kernel32.dll", EntryPoint="LoadLibrary", CharSet=CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint="FreeLibrary")]
        private static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// These are the Win32 FORMAT_MESSAGE_FROM_HMODULE and FORMAT_MESSAGE_FROM_SYSTEM flags,
        /// combined so both the given module and the system table are searched.
        /// </summary>
        [Flags]
        private enum FormatMessageOptions: int
        {
            FromHModule = 0x00000800,
            FromSystem  = 0x00001000
        }
        #endregion

        #region インポートDLL定数
        const uint INTERNET_FLAG_PASSIVE		        = 0x08000000;	// Used for FTP connections.
        const uint INTERNET_DEFAULT_FTP_PORT	        = 21;
        const uint INTERNET_OPEN_TYPE_PRECONFIG			= 0;
        const uint INTERNET_SERVICE_FTP				    = 1;
        const uint FTP_TRANSFER_TYPE_BINARY				= 0x2;
        const uint FILE_ATTRIBUTE_NORMAL                = 0x80;
        const uint FILE_ATTRIBUTE_HIDDEN                = 0x02;
        #endregion

        /// <summary>
        /// Session handle from InternetOpen, shared by execConnect and execClose; IntPtr.Zero means
        /// not open.
        /// </summary>
        IntPtr hInternet = IntPtr.Zero;
        /// <summary>
        /// Connection handle from InternetConnect, used by the transfers and closed before
        /// hInternet.
        /// </summary>
        IntPtr hConnect = IntPtr.Zero;


        /// <summary>
        /// FTP共通処理（内部でのみ使用）
        /// </summary>
        /// <returns></returns>
        private bool execConnect( string _ip_address,string _user )
        {
            // Returns true only when both handles are obtained. Each failure is already shown
            // here, so callers do not report it again. The password is empty and proxy settings
            // come from the system configuration.
            bool result = true;

            uint ufFlags = 0; 
            uint uiContext = 0; 

            String strServer    = _ip_address;  //FTPサーバのIPアドレス
            String strUser      = _user;           //ユーザー名
            String strPassword  = "";           //パスワード

            //------------------------
            //FTPセッションを初期化
            //------------------------
            hInternet = InternetOpen( null, INTERNET_OPEN_TYPE_PRECONFIG, null, null, ufFlags );
            // If InternetOpen fails, no connection is attempted and hConnect keeps its previous
            // value.
            if ( hInternet != IntPtr.Zero )
            {
                // FTPサーバに接続
                hConnect = InternetConnect( hInternet, strServer, INTERNET_DEFAULT_FTP_PORT, strUser, strPassword, INTERNET_SERVICE_FTP, INTERNET_FLAG_PASSIVE, uiContext );

                // When InternetConnect fails, hInternet stays open, and the caller's later
                // execClose releases it.
                if ( hConnect == IntPtr.Zero )
                {    
                    // Read before getFormatMessage runs, because its FormatMessage import also
                    // sets the saved last error.
                    int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    MessageBox.Show( 
						"InternetConnect Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
                        );
                
                    result = false;
                }
            }
            else
            {
                int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                MessageBox.Show( 
					"InternetOpen Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
					);
                
                result = false;
            }

            return result;
        }


        /// <summary>
        /// FTP共通終了処理（内部でのみ使用）
        /// </summary>
        private void execClose()
        {
            // Closes the connection handle before the session handle. A field is reset to
            // IntPtr.Zero only after a successful close, so a handle whose close failed keeps its
            // value.
            bool result;

            //FTPセッションを閉じる
            if ( hConnect != IntPtr.Zero )
            {
                result = InternetCloseHandle( hConnect );
                if ( result == false )
                {
                    int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    MessageBox.Show( 
						"InternetCloseHandle1 Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
						);
                }
                else 
                {
                    hConnect = IntPtr.Zero;
                }
            }

            //FTPセッションを閉じる
            if ( hInternet != IntPtr.Zero )
            {
                result = InternetCloseHandle( hInternet );
                if ( result == false )
                {
                    int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    MessageBox.Show( 
						"InternetCloseHandle2 Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
						);
                }
                else
                {
                    hInternet = IntPtr.Zero;
                }
            }
        }


        /// <summary>
        /// ロジックファイルをアップロードする 
        /// </summary>
        /// <param name="_ip_address">IPアドレス</param>
        /// <param name="_user">ユーザー名</param>
        /// <param name="file">ローカルファイルパス名</param>
        /// <returns></returns>
        public bool Uploade(string _ip_address, string _user, string file )
        {

            // The wait cursor covers the whole connect, transfer and close sequence and is set
            // back to default before returning.
            Cursor.Current = Cursors.WaitCursor;

            bool result = execConnect( _ip_address, _user );
            if ( result == true )
            {
                uint uiContext = 0; 
                // The remote name is fixed, so uploads and downloads always target the same file
                // on the device.
                String strRemote = "logic";

                // Checking the local file first gives a missing file its own message instead of a
                // WinINet error code.
                if (File.Exists(file))
                {


                    result = FtpPutFile( hConnect, file, strRemote, FTP_TRANSFER_TYPE_BINARY, uiContext );
                    if ( result == false )
                    {
                        int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        MessageBox.Show( 
					        "FtpPutFile Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
						    );
                    }
                }
                else
                {
                    result = false;
                    MessageBox.Show("File not exist.");
                }

            }
            
            // Runs even when execConnect failed, so a session handle left open by a failed
            // InternetConnect is released.
            execClose();

            Cursor.Current = Cursors.Default;

            return result;
        }


        /// <summary>
        /// ロジックファイルをダウンロードする
        /// </summary>
        /// <param name="_ip_address">IPアドレス</param>
        /// <param name="_user">ユーザー名</param>
        /// <param name="file">ローカルファイルパス名</param>
        /// <returns></returns>
        public bool Downloade( string _ip_address, string _user, string file )
        {

            Cursor.Current = Cursors.WaitCursor;

            bool result = execConnect( _ip_address, _user );
            if ( result == true )
            {
                uint uiContext = 0; 
                String strRemote = "logic";
                
                // bFailIfExist is false, so an existing local file at that path is overwritten; no
                // local existence check is made here.
                result = FtpGetFile( hConnect, strRemote, file, false, FILE_ATTRIBUTE_NORMAL, FTP_TRANSFER_TYPE_BINARY, uiContext );
                if ( result == false )
                {
                    int iGetLastError = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    MessageBox.Show( 
						"FtpGetFile Error:("+iGetLastError.ToString()+")" + "\n" + getFormatMessage( iGetLastError )
						);

                }
            }
            
            execClose();

            Cursor.Current = Cursors.Default;

            return result;
        }


        /// <summary>
        /// Looks up text for a Win32 or WinINet error code. WININET.DLL is loaded so its message
        /// table is searched besides the system one, and language id 0 lets the system choose the
        /// language. Text is capped by the 256-character buffer, and the result stays empty if
        /// FormatMessage writes nothing.
        /// </summary>
        private string getFormatMessage( int error )
        {
            IntPtr hModule          = IntPtr.Zero;
            StringBuilder Message   = new StringBuilder( 256 );

            hModule = LoadLibrary( "WININET.DLL" );
            FormatMessage( 
                FormatMessageOptions.FromHModule | FormatMessageOptions.FromSystem,
                hModule, 
                error, 
                0, 
                Message, 
                256, 
                IntPtr.Zero
                );
            // The module is released after each lookup and loaded again on the next call.
            FreeLibrary( hModule );

            return Message.ToString();
        }
    
    }
}
