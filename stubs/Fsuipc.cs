// Stand-in for the FSUIPC client class (FsuipcSdk.Fsuipc, the type of Globals.Fsuipc): the link
// to the running simulator. The simulator's offset area is a 65,536-byte file named by the
// environment variable FSUIPC_OFFSETS_FILE; a try or a test plays the simulator by writing that
// file. Open succeeds while the file exists, else it fails with FSUIPC's result code 2 (no
// simulator). Read and Write queue requests with the size of their value (byte 1, short and
// ushort 2, int and uint 4, byte[] its length); Process carries out the queue, in order, against
// the file; Get returns what a read request of the last Process found, by its token. Numbers are
// little-endian, as FSUIPC's are. Only the members the program calls are here, written from its
// call sites.
using System;
using System.Collections.Generic;
using System.IO;

namespace FsuipcSdk
{
    public class Fsuipc
    {
        public const string OffsetsFileVariable = "FSUIPC_OFFSETS_FILE";

        // FSUIPC result codes used here
        public const int FSUIPC_ERR_OK = 0;
        public const int FSUIPC_ERR_NOFS = 2;       // no simulator
        public const int FSUIPC_ERR_NOTOPEN = 9;    // link not open

        private class Request
        {
            public int Offset;
            public byte[] Data;
            public bool IsWrite;
        }

        private string offsetsFile;                 // null while not open
        private List<Request> queue = new List<Request>();
        private List<Request> processed = new List<Request>();

        public void FSUIPC_Initialization()
        {
            offsetsFile = null;
            queue.Clear();
            processed.Clear();
        }

        public bool FSUIPC_Open(int dwFSReq, ref int dwResult)
        {
            string path = Environment.GetEnvironmentVariable(OffsetsFileVariable);
            if (String.IsNullOrEmpty(path) || !File.Exists(path))
            {
                dwResult = FSUIPC_ERR_NOFS;
                return false;
            }
            offsetsFile = path;
            dwResult = FSUIPC_ERR_OK;
            return true;
        }

        public void FSUIPC_Close()
        {
            offsetsFile = null;
            queue.Clear();
        }

        public bool FSUIPC_Read(int dwOffset, int dwSize, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, new byte[dwSize], false, ref token, ref dwResult);
        }

        public bool FSUIPC_Write(int dwOffset, byte param, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, new byte[] { param }, true, ref token, ref dwResult);
        }

        public bool FSUIPC_Write(int dwOffset, short param, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, BitConverter.GetBytes(param), true, ref token, ref dwResult);
        }

        public bool FSUIPC_Write(int dwOffset, ushort param, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, BitConverter.GetBytes(param), true, ref token, ref dwResult);
        }

        public bool FSUIPC_Write(int dwOffset, int param, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, BitConverter.GetBytes(param), true, ref token, ref dwResult);
        }

        public bool FSUIPC_Write(int dwOffset, uint param, ref int token, ref int dwResult)
        {
            return Queue(dwOffset, BitConverter.GetBytes(param), true, ref token, ref dwResult);
        }

        public bool FSUIPC_Process(ref int dwResult)
        {
            if (offsetsFile == null)
            {
                dwResult = FSUIPC_ERR_NOTOPEN;
                return false;
            }
            List<Request> requests = queue;
            queue = new List<Request>();
            FileStream offsets;
            try
            {
                offsets = new FileStream(offsetsFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            }
            catch (IOException)
            {
                // The file is gone: the simulator has stopped.
                dwResult = FSUIPC_ERR_NOFS;
                return false;
            }
            using (offsets)
            {
                foreach (Request request in requests)
                {
                    offsets.Seek(request.Offset, SeekOrigin.Begin);
                    if (request.IsWrite)
                    {
                        offsets.Write(request.Data, 0, request.Data.Length);
                    }
                    else
                    {
                        int done = 0;
                        int n;
                        while (done < request.Data.Length && (n = offsets.Read(request.Data, done, request.Data.Length - done)) > 0)
                        {
                            done += n;
                        }
                    }
                }
            }
            processed = requests;
            dwResult = FSUIPC_ERR_OK;
            return true;
        }

        public bool FSUIPC_Get(ref int token, ref byte result)
        {
            byte[] data = Result(token, 1);
            if (data == null) return false;
            result = data[0];
            return true;
        }

        public bool FSUIPC_Get(ref int token, ref short result)
        {
            byte[] data = Result(token, 2);
            if (data == null) return false;
            result = BitConverter.ToInt16(data, 0);
            return true;
        }

        public bool FSUIPC_Get(ref int token, ref ushort result)
        {
            byte[] data = Result(token, 2);
            if (data == null) return false;
            result = BitConverter.ToUInt16(data, 0);
            return true;
        }

        public bool FSUIPC_Get(ref int token, ref int result)
        {
            byte[] data = Result(token, 4);
            if (data == null) return false;
            result = BitConverter.ToInt32(data, 0);
            return true;
        }

        public bool FSUIPC_Get(ref int token, int dwSize, ref byte[] result)
        {
            byte[] data = Result(token, dwSize);
            if (data == null) return false;
            Array.Copy(data, result, dwSize);
            return true;
        }

        private bool Queue(int offset, byte[] data, bool isWrite, ref int token, ref int dwResult)
        {
            if (offsetsFile == null)
            {
                dwResult = FSUIPC_ERR_NOTOPEN;
                return false;
            }
            queue.Add(new Request { Offset = offset, Data = data, IsWrite = isWrite });
            token = queue.Count - 1;
            dwResult = FSUIPC_ERR_OK;
            return true;
        }

        // The first size bytes that the request with this token read in the last Process; bytes
        // past the end of a shorter request are 0. Null when the last Process had no such request.
        private byte[] Result(int token, int size)
        {
            if (token < 0 || token >= processed.Count) return null;
            byte[] data = new byte[size];
            Array.Copy(processed[token].Data, data, Math.Min(size, processed[token].Data.Length));
            return data;
        }
    }
}
