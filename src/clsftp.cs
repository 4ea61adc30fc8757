/*
 * A small FTP client. A control connection on port 21 carries text commands and numeric replies,
 * and each file transfer runs over a separate data connection that the server opens back to a
 * local TcpListener announced with PORT. login must succeed first because it creates the
 * TcpClient, stream and reader that SendToServer and GetMessage share. UploadFile or DownloadFile
 * then reuse that connection, and Disconnect sends QUIT and closes it. Uploade wraps login, upload
 * and disconnect for one file, and each caller compares the reply code from GetMessage with the
 * values it expects.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Data;

namespace LDProgrammer
{
    public class clsftp
    {
        //コントロール用
        TcpClient tcpClient_Ctrl;
        //読み書き用
        NetworkStream netStream_Ctrl;
        StreamReader reader_Ctrl;

        //パス名
        String LocalPath = "";
        //サーバの受信
        String MsgFromServer = "";
        //転送ファイル名
        String UploadFileName = "";
        String DownloadFileName = "";

        //-----------------------------------
        //コンストラクタ
        //-----------------------------------
        public clsftp()
        {

        }

        //------------------------------------
        //ログイン
        //------------------------------------
        public bool login(string _host_name, string _user, string _pass)
        {
            //ホスト情報を作成し格納
            HostInfo Host = new HostInfo();
            Host.HostName = _host_name;
            Host.Port     = 21;
            Host.User     = _user;
            Host.Pass     = _pass;

            //コントロールの接続
            try
            {
                // The TcpClient constructor resolves the name and connects before returning; any
                // failure is logged and returned as false without creating the stream or reader.
                tcpClient_Ctrl = new TcpClient(Host.HostName, Host.Port);

                Console.Write("Connected to " + Host.HostName + "\r\n");

            }
            catch (Exception e)
            {
                //エラー表示
                Console.Write(e.Message + "\r\n");
                return false;
            }

            //読み書き用と関連付けする
            tcpClient_Ctrl.ReceiveTimeout = 20000;
            netStream_Ctrl = tcpClient_Ctrl.GetStream();
            reader_Ctrl = new StreamReader(netStream_Ctrl, Encoding.ASCII);

            //要求メッセージを受信
            if (GetMessage() != 220)
            {
                //接続解除
                this.Disconnect();
                return false;
            }

            //ユーザ名送信
            SendToServer("USER " + Host.User);

            //要求メッセージを受信
            int message;
            // A 230 reply means the server accepted the user without a password, and 331 means it
            // wants one. Any other code, including 0 from a failed read, disconnects and fails.
            message = GetMessage();

            //パスワードが必要?それともこれで認証が受理された?
            if (message != 331 && message != 230)
            {
                //接続解除
                this.Disconnect();
                return false;
            }

            if (message == 331)
            {
                //パスワードの要求なので、パスワードを送る
                SendToServer("PASS " + Host.Pass);

                //要求メッセージを受信
                message = GetMessage();
                // Only 230 after PASS counts as logged in; any other reply disconnects.
                if (message != 230)
                {
                    //接続解除
                    this.Disconnect();
                    return false;
                }
            }

            //接続できました!
            return true;

        }

        //----------------------------------
        //切断・接続解除
        //----------------------------------
        public void Disconnect()
        {
            //"QUIT"を送ってやると接続解除される
            this.SendToServer("QUIT");

            //要求メッセージを受信
            this.GetMessage();

            //コントロールを切る
            try
            {
                // QUIT and its reply come first. If the connection is already gone, SendToServer
                // and GetMessage catch their own errors, so Disconnect still reaches Close.
                this.tcpClient_Ctrl.Close();

                Console.Write("Connection was canceled \r\n");
            }
            catch (Exception e)
            {
                Console.Write(e.Message + "\r\n");
            }

            // A fresh, unconnected TcpClient replaces the closed one, but netStream_Ctrl and
            // reader_Ctrl still refer to the closed stream until the next login replaces them, so
            // a transfer after Disconnect needs a new login.
            this.tcpClient_Ctrl = new TcpClient();

            return;
        }

        //-------------------------------
        //サーバにデータ送信
        //-------------------------------
        bool SendToServer(string command)
        {
            //バイト数に置換
            string outmessage = command + "\r\n";
            // The log masks the password of a PASS command; every other command is echoed as sent.
            Console.Write(">>> " + (command.StartsWith("PASS ") ? "PASS ****\r\n" : outmessage));
            // Encoding.ASCII turns any non-ASCII character in a command, for example in a file
            // name, into '?'.
            byte[] BCommand = Encoding.ASCII.GetBytes(outmessage.ToCharArray());

            //バッファに書いてジャ(^o^)／
            try
            {
                netStream_Ctrl.Write(BCommand, 0, BCommand.Length);

                //書いてジャ^^；
                netStream_Ctrl.Flush();

                return true;
            }
            catch (Exception e)
            {
                Console.Write(e.Message + "\r\n");
                return false;
            }
        }

        //-------------------------------
        //応答メッセージを受信
        //-------------------------------
        int GetMessage()
        {
            //その他
            int Code = 0;
            int lineCode = 0;
            String recv_data = "";
            String all_data = "";

            //読み取り用: the connection's one reader, so a reply it already buffered is not lost.
            // ReadLine waits for the reply up to the control connection's 20 s receive timeout.
            StreamReader reader = reader_Ctrl;

            //返答が読み取れるまで読み取る
            try
            {
                // A reply can span several lines. Continuation lines carry the code followed by a
                // hyphen, and only a line whose fourth character is a space ends the reply. For
                // "230-Welcome" then "230 Ready", the first line keeps the loop going and the
                // second breaks it. all_data becomes "230-Welcome230 Ready" and Code is 230.
                while ((recv_data = reader.ReadLine()) != null)
                {
                    //受信メッセージを表示
                    Console.Write(recv_data + "\r\n");

                    //返答を連結
                    all_data += recv_data;
                    //行?
                    try
                    {
                        lineCode = int.Parse(recv_data.Substring(0, 3));
                    }
                    catch
                    {
                        lineCode = 0;
                    }

                    //この行が終わり?
                    if (lineCode != 0)
                    {
                        // A line of exactly three digits makes Substring(3, 1) throw; that
                        // exception escapes the inner try and ends in the outer catch with code 0.
                        if (recv_data.Substring(3, 1).Equals(" "))
                        {
                            break;
                        }
                    }
                }

                //応答コードを返す
                Code = int.Parse(all_data.Substring(0, 3));

                //返答を格納
                MsgFromServer = all_data;
            }
            catch
            {
                // No reply within the timeout, a read failure or a reply shorter than three
                // characters lands here and is reported as code 0, which never equals an
                // expected code, so callers treat it as failure.
                Console.Write("受信できないか、中断されました!\r\n");
                Code = 0;
            }


            return Code;
        }

        //---------------------------------
        //ローカルIPアドレスを取得する
        //---------------------------------
        IPAddress LocalIP()
        {
            IPAddress ret;
            IPAddress[] localIP = clsNetConfig.LocalIPv4();

            // The control connection's own local address is the one the server can reach; the
            // first address of the host's list is used only when there is no connection.
            try
            {
                ret = ((IPEndPoint)tcpClient_Ctrl.Client.LocalEndPoint).Address;
            }
            catch
            {
                ret = localIP[0];
            }

            return ret;
        }

        //----------------------------------
        //ローカルのアドレス情報を返す
        //----------------------------------
        string LocalInfo(TcpListener tcpListener)
        {
            // Builds the PORT argument: the address octets joined by commas, then the port split
            // into high and low bytes. For port 50000, 50000 / 256 = 195 and 50000 % 256 = 80, so
            // the string ends with ",195,80".
            string LocalIpStr = LocalIP().ToString();

            //IPアドレスの"."の部分は","に変える
            LocalIpStr = LocalIpStr.Replace(".", ",");

            //通信ポート情報
            IPEndPoint localEnd = (IPEndPoint)tcpListener.LocalEndpoint;

            //ポート番号を上位・下位に分ける
            int port1 = localEnd.Port / 256;
            int port2 = localEnd.Port % 256;

            return LocalIpStr + "," + port1.ToString() + "," + port2.ToString();
        }

        //--------------------------------
        //ファイルのアップロード
        //--------------------------------
        public bool UploadFile(string _upfile, string uplocation)
        {
            //アップロードするファイル名
            UploadFileName = _upfile;

            //転送をバイナリモードに
            //これをやらないと、バイナリファイル転送でやられる
            SendToServer("TYPE I");

            //要求メッセージを受信
            GetMessage();

            //データ転送用のTCP
            TcpListener tcpListener;
            tcpListener = new TcpListener(LocalIP(), 0);
            tcpListener.Start();

            //PORTをクライアントから
            SendToServer("PORT " + LocalInfo(tcpListener));

            //要求メッセージを受信
            if (GetMessage() != 200)
            {
                tcpListener.Stop();
                return false;
            }

            //送信開始、送信先の場所を指定
            SendToServer("STOR "+uplocation);

            //返事を待つ
            int message = GetMessage();

            //返事を待って受付け
            Socket soc;

            //送信...150来る?
            if (message == 125 || message == 150)
            {
                // AcceptSocket blocks until the server opens the data connection, so it waits
                // only after the server accepted STOR.
                soc = tcpListener.AcceptSocket();
                //送る
                SendFromLocal(ref soc);
                // After the data socket is closed the listener stops. The final reply is read but
                // not checked, so true means the data was sent, not that the server confirmed it.
                tcpListener.Stop();
                //要求メッセージを受信
                GetMessage();
                return true;
            }
            else
            {
                //失敗していたら通信を切る
                tcpListener.Stop();
                return false;
            }
        }

        //--------------------------------
        //ロジックファイルのアップロード (clsftp_win32.Uploade と同じ呼び方)
        //--------------------------------
        /// <summary>
        /// Logs in as _user with an empty password and stores file under the remote name "logic".
        /// A missing local file is a failure with no transfer.
        /// </summary>
        public bool Uploade(string _ip_address, string _user, string file)
        {
            if (!File.Exists(file) || !login(_ip_address, _user, ""))
            {
                return false;
            }
            bool result = UploadFile(file, "logic");
            // Disconnect runs after UploadFile whatever its result. A failed login does not reach
            // here, and once connected, login disconnects on its own failures.
            Disconnect();
            return result;
        }

        // サーバにデータ送信
        void SendFromLocal(ref Socket socket)
        {
            // ファイルをbyte配列に読み込みます
            using (FileStream fs = new FileStream(UploadFileName, FileMode.Open))
            {
                // Sends the file in 1024-byte chunks, with a shorter last chunk. A 2500-byte file
                // goes as 1024, 1024 and then 2500 − 2048 = 452 bytes. An empty file sends nothing
                // and only closes the socket.
                for (int pos = 0; pos < fs.Length; pos += 1024)
                {
                    byte[] File_UPData;

                    if ((pos + 1024) > fs.Length)
                    {
                        // サイズが足らない時は短く送る　
                        int end_size = (int)(fs.Length - pos);

                        File_UPData = new byte[end_size];

                        // 更新用FTPファイル取得
                        fs.Read(File_UPData, 0, end_size);
                    }
                    else
                    {
                        // 1024ずつ送る
                        File_UPData = new byte[1024];

                        // 更新用FTPファイル取得
                        fs.Read(File_UPData, 0, 1024);
                    }

                    // サーバへ送る
                    socket.Send(File_UPData);
                }

                fs.Close();
            }

            // ソケットを閉じてやる
            socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            // Closing the data connection tells the server the file is complete, so shutdown and
            // close come only after the last chunk.
            socket.Close();

            return;
        }

        //--------------------------------
        //FTPからダウンロード
        //--------------------------------
        public bool DownloadFile(string download_file,string local_file)
        {
            //転送をバイナリモードに
            SendToServer("TYPE I");

            //要求メッセージを受信
            GetMessage();

            //データ転送用のTCP
            TcpListener tcpListener = new TcpListener(LocalIP(), 0);
            tcpListener.Start();

            //PORTをクライアントから
            SendToServer("PORT " + LocalInfo(tcpListener));

            //要求メッセージを受信
            if (GetMessage() != 200)
            {
                tcpListener.Stop();
                return false;
            }

            //ファイルの取得を要求
            SendToServer("RETR " + download_file);

            //要求メッセージを受信
            if (GetMessage() != 150)
            {
                tcpListener.Stop();
                return false;
            }

            //返事を待って受付け
            Socket soc;
            // AcceptSocket blocks until the server opens the data connection. DownloadFile waits
            // only after a 150 reply to RETR, while UploadFile also accepts 125.
            soc = tcpListener.AcceptSocket();

            //受信
            WriteToLocal(ref soc,local_file);
            // As in UploadFile, the closing reply is read but its code is not checked, so true
            // means the data was received.
            tcpListener.Stop();

            //要求メッセージを受信
            GetMessage();

            return true;
        }

        // サーバからデータ受信
        void WriteToLocal(ref Socket socket,string local_file)
        {
            // 受信データ読み込み用
            byte[] recv_data = new byte[8];

            // 読み込んだデータから、ローカル用ファイル名を取得
            LocalPath = System.IO.Directory.GetCurrentDirectory();

            String userFilePath = LocalPath + "\\" + DownloadFileName;

            // This replaces the path built from the current directory and DownloadFileName, so the
            // file is always written to local_file.
            userFilePath = local_file;

            // 書き込むファイルを指定
            FileStream downFile = new FileStream(userFilePath, FileMode.Create, FileAccess.Write);

            // 全部を読み込む
            int recv_size;
            // Receive returns 0 once the server closes the data connection, which ends the loop.
            // Each pass writes at most 8 bytes to a file that FileMode.Create has created or
            // truncated. Errors from Receive or Write are not caught here and reach the caller of
            // DownloadFile.
            while ((recv_size = socket.Receive(recv_data)) > 0)
            {
                // 受信した分を書き込む
                downFile.Write(recv_data, 0, recv_size);

                // なんか書いとかないとエラーが出る
                downFile.Flush();
            }

            // ファイルを閉じる
            try
            {
                // Only closing the file and the socket is wrapped, and any error there is ignored.
                downFile.Close();

                // サーバとの接続を切断
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                socket.Close();
            }
            catch
            {
            }

            return;
        }
    }

    //----------------------------
    //ホスト情報を格納する為のclass
    //----------------------------
    public class HostInfo
    {
        /// <summary>
        /// login overwrites all four values before use, so these defaults apply only to a HostInfo
        /// used elsewhere.
        /// </summary>
        private String host = "127.0.0.1";
        private int port = 21;
        private String user = "user";
        private String pass = "pass";

        public string HostName
        {
            set { this.host = value; }
            get { return this.host; }
        }
        public int Port
        {
            set { this.port = value; }
            get { return this.port; }
        }
        public string User
        {
            set { this.user = value; }
            get { return this.user; }
        }
        public string Pass
        {
            set { this.pass = value; }
            get { return this.pass; }
        }
    }


}
