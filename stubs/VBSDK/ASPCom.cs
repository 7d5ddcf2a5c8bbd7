// Stand-in for VBSDK, the SDK of an SMS modem (a device): it keeps the registration and the
// messages it is given in files under App_Data/VBSDK of the application, and hands back the
// messages queued for it in inbox.txt (one per line: special number, sender number, content,
// date, separated by tabs). No message leaves this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VBSDK
{
    public class ASPCom
    {
        private static readonly object Lock = new object();

        private static string Folder
        {
            get
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "VBSDK");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        private static string FilePath(string name) { return Path.Combine(Folder, name); }

        private static Dictionary<string, string> Registrations()
        {
            string path = FilePath("register.txt");
            return File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        private static void SaveRegistrations(Dictionary<string, string> registrations)
        {
            File.WriteAllLines(FilePath("register.txt"), registrations.Select(r => r.Key + "\t" + r.Value));
        }

        private static bool IsRegistered(string registerNo)
        {
            return !string.IsNullOrEmpty(registerNo) && Registrations().ContainsKey(registerNo);
        }

        public virtual bool Register(string registerNo, string pwd, string province, string city, string trade, string entName,
            string linkMan, string phone, string mobile, string email, string fax, string address, string postcode)
        {
            if (string.IsNullOrEmpty(registerNo))
                return false;
            lock (Lock)
            {
                Dictionary<string, string> registrations = Registrations();
                registrations[registerNo] = pwd;
                SaveRegistrations(registrations);
            }
            return true;
        }

        public virtual bool UnRegister(string registerNo)
        {
            lock (Lock)
            {
                Dictionary<string, string> registrations = Registrations();
                if (registerNo == null || !registrations.Remove(registerNo))
                    return false;
                SaveRegistrations(registrations);
            }
            return true;
        }

        public virtual bool UpdatePassword(string registerNo, string pwd)
        {
            lock (Lock)
            {
                Dictionary<string, string> registrations = Registrations();
                if (registerNo == null || !registrations.ContainsKey(registerNo))
                    return false;
                registrations[registerNo] = pwd;
                SaveRegistrations(registrations);
            }
            return true;
        }

        /// <summary>The modem reports no prepaid credit of its own: "0" for a registered number, "" (no connection) otherwise.</summary>
        public virtual string QueryBalance(string registerNo)
        {
            return IsRegistered(registerNo) ? "0" : "";
        }

        /// <summary>Takes the message for the comma-separated numbers and keeps it in sent.txt.</summary>
        public virtual bool SendSMS(string registerNo, string numbers, string content)
        {
            if (!IsRegistered(registerNo) || string.IsNullOrEmpty(numbers))
                return false;
            lock (Lock)
                File.AppendAllText(FilePath("sent.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + numbers + "\t" +
                    (content ?? "").Replace('\n', ' ').Replace('\t', ' ') + Environment.NewLine);
            return true;
        }

        /// <summary>Hands back the queued messages as rows of (special number, sender number, content, date).</summary>
        public virtual bool ReceiveSMS(string registerNo, ref object receivedTotal, ref object receivedCount, ref object repliedContent)
        {
            if (!IsRegistered(registerNo))
                return false;
            string[][] rows;
            lock (Lock)
            {
                string path = FilePath("inbox.txt");
                rows = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 4).ToArray() : new string[0][];
                File.Delete(path);
            }
            object[,] content = new object[rows.Length, 4];
            for (int i = 0; i < rows.Length; i++)
                for (int j = 0; j < 4; j++)
                    content[i, j] = rows[i][j];
            receivedTotal = rows.Length;
            receivedCount = rows.Length;
            repliedContent = content;
            return true;
        }
    }

    public class ASPComClass : ASPCom { }
}
