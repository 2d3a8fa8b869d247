// Stand-in for the local SQL Server, for AutoBackup's backup alone. It is not a database engine:
// it speaks just enough of TDS on 127.0.0.1:1433 for System.Data.SqlClient under Mono to log in
// and run "BACKUP DATABASE @database TO DISK = @disk", and it backs a database up by copying its
// file <name>.mdf from the folder given as its argument. Any other statement answers an error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    internal class Program
    {
        private const string BackupStatement = "BACKUP DATABASE @database TO DISK = @disk";

        private const string OtherStatement = "This stand-in runs " + BackupStatement + " alone.";

        private string dataFolder;

        private NetworkStream stream;

        private static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 1433);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433, databases in " + args[0]);
            while (true)
            {
                // One thread a connection: the program keeps its connection open.
                Program connection = new Program();
                connection.dataFolder = args[0];
                connection.stream = listener.AcceptTcpClient().GetStream();
                new Thread(new ThreadStart(connection.Serve))
                {
                    IsBackground = true
                }.Start();
            }
        }

        private void Serve()
        {
            try
            {
                byte type;
                byte[] message;
                while (this.ReadMessage(out type, out message))
                {
                    if (type == 0x12)
                    {
                        this.Send(this.PreloginReply());
                    }
                    else if (type == 0x10)
                    {
                        // The login's NTLM token is accepted as it is, without a challenge.
                        this.Send(this.LoginReply());
                    }
                    else if (type == 0x03)
                    {
                        this.Send(this.Execute(message));
                    }
                    else
                    {
                        this.Send(this.Error(50000, OtherStatement));
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                this.stream.Close();
            }
        }

        /// <summary>
        /// Reads the packets of one message: an 8-byte header each (type, status whose bit 0x01
        /// ends the message, big-endian total length, spid, packet id, window).
        /// </summary>
        private bool ReadMessage(out byte type, out byte[] message)
        {
            MemoryStream body = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!this.ReadFully(header))
                {
                    message = null;
                    return false;
                }
                type = header[0];
                byte[] part = new byte[(header[2] << 8 | header[3]) - 8];
                if (!this.ReadFully(part))
                {
                    message = null;
                    return false;
                }
                body.Write(part, 0, part.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return true;
        }

        private bool ReadFully(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = this.stream.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }

        /// <summary>
        /// Sends a reply (type 0x04) as one packet that ends the message.
        /// </summary>
        private void Send(byte[] body)
        {
            int length = body.Length + 8;
            byte[] packet = new byte[length];
            packet[0] = 0x04;
            packet[1] = 0x01;
            packet[2] = (byte)(length >> 8);
            packet[3] = (byte)length;
            packet[6] = 1;
            body.CopyTo(packet, 8);
            this.stream.Write(packet, 0, length);
        }

        /// <summary>
        /// VERSION, ENCRYPTION 0x02 (not supported, so the login goes unencrypted), INSTOPT,
        /// THREADID (empty) and MARS off: five options of 5 bytes each and the 0xFF end.
        /// </summary>
        private byte[] PreloginReply()
        {
            byte[][] values = new byte[][]
            {
                new byte[] { 15, 0, 0x07, 0xD0, 0, 0 },
                new byte[] { 0x02 },
                new byte[] { 0x00 },
                new byte[0],
                new byte[] { 0x00 }
            };
            MemoryStream options = new MemoryStream();
            MemoryStream data = new MemoryStream();
            for (int i = 0; i < values.Length; i++)
            {
                int offset = values.Length * 5 + 1 + (int)data.Length;
                options.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)values[i].Length }, 0, 5);
                data.Write(values[i], 0, values[i].Length);
            }
            options.WriteByte(0xFF);
            data.WriteTo(options);
            return options.ToArray();
        }

        /// <summary>
        /// ENVCHANGE with the collation, LOGINACK for TDS 7.4, and DONE.
        /// </summary>
        private byte[] LoginReply()
        {
            MemoryStream reply = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(reply);
            writer.Write((byte)0xE3);
            writer.Write((ushort)8);
            writer.Write(new byte[] { 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0 });
            byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + 1 + name.Length + 4));
            writer.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04, (byte)(name.Length / 2) });
            writer.Write(name);
            writer.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            this.WriteDone(writer, 0);
            return reply.ToArray();
        }

        /// <summary>
        /// An RPC of sp_executesql: ALL_HEADERS, the procedure's id and option bytes, then
        /// NVARCHAR parameters in order: the statement, the declarations, @database, @disk.
        /// </summary>
        private byte[] Execute(byte[] message)
        {
            int position = BitConverter.ToInt32(message, 0) + 6;
            List<string> values = new List<string>();
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            while (position < message.Length)
            {
                string name = Encoding.Unicode.GetString(message, position + 1, message[position] * 2);
                position += 1 + message[position] * 2 + 1;
                int length = BitConverter.ToUInt16(message, position + 8);
                if (length == 0xFFFF)
                {
                    // NULL
                    length = 0;
                }
                string value = Encoding.Unicode.GetString(message, position + 10, length);
                position += 10 + length;
                values.Add(value);
                parameters[name] = value;
            }
            if (values.Count == 0 || values[0].Trim() != BackupStatement)
            {
                return this.Error(50000, OtherStatement);
            }
            string database = parameters["@database"];
            string file = Path.Combine(this.dataFolder, database + ".mdf");
            if (!File.Exists(file))
            {
                return this.Error(911, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            }
            try
            {
                // The path comes with Windows separators, as the program writes it.
                File.Copy(file, parameters["@disk"].Replace('\\', Path.DirectorySeparatorChar), true);
            }
            catch (Exception ex)
            {
                return this.Error(3201, "Cannot open backup device '" + parameters["@disk"] + "'. " + ex.Message);
            }
            MemoryStream reply = new MemoryStream();
            this.WriteDone(new BinaryWriter(reply), 0);
            return reply.ToArray();
        }

        /// <summary>
        /// ERROR of class 16 followed by DONE with its error bit, which the client raises as a
        /// SqlException with this message.
        /// </summary>
        private byte[] Error(int number, string text)
        {
            byte[] message = Encoding.Unicode.GetBytes(text);
            MemoryStream reply = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(reply);
            writer.Write((byte)0xAA);
            writer.Write((ushort)(4 + 1 + 1 + 2 + message.Length + 1 + 1 + 4));
            writer.Write(number);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)text.Length);
            writer.Write(message);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write(1);
            this.WriteDone(writer, 0x02);
            return reply.ToArray();
        }

        private void WriteDone(BinaryWriter writer, ushort status)
        {
            writer.Write((byte)0xFD);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(0L);
        }
    }
}
