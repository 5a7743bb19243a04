using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zenrotix.Machine
{
    /// <summary>
    /// Minilab terminal an order is sent to (the callers give none: the order goes to the base folder).
    /// </summary>
    public class Terminal
    {
    }

    /// <summary>
    /// Lines "KEY = value" of one section of a DPOF marker file (AUTPRINT.MRK).
    /// </summary>
    public class MRKSection
    {
        private readonly string m_name;
        private readonly List<KeyValuePair<string, string>> m_lines = new List<KeyValuePair<string, string>>();

        public MRKSection(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// Sets the line of the key (added at the end if the section has none).
        /// </summary>
        public void SetString(string key, string value)
        {
            int idx = m_lines.FindIndex(l => l.Key == key);
            if (idx >= 0)
                m_lines[idx] = new KeyValuePair<string, string>(key, value);
            else
                m_lines.Add(new KeyValuePair<string, string>(key, value));
        }

        public string GetString(string key)
        {
            int idx = m_lines.FindIndex(l => l.Key == key);
            return (idx >= 0) ? m_lines[idx].Value : null;
        }

        public void Write(TextWriter writer)
        {
            writer.WriteLine("[" + m_name + "]");
            foreach (KeyValuePair<string, string> line in m_lines)
                writer.WriteLine(line.Key.StartsWith("<") ? line.Key + " = " + line.Value + ">" : line.Key + " = " + line.Value);
            writer.WriteLine();
        }
    }

    public class MRKHeader : MRKSection
    {
        private int m_channel;

        public MRKHeader(string tireuseType, int channel, bool withPriority)
            : base("HDR")
        {
            SetString("GEN REV", "01.10");
            SetString("GEN CRT", "\"Zenrotix.Machine\" -01.00");
            SetString("GEN DTM", DateTime.Now.ToString("yyyy:MM:dd:HH:mm:ss"));
            SetString("USR NAM", "\"\"");
            if (!string.IsNullOrEmpty(tireuseType))
                SetString("VUQ VNM", "\"" + tireuseType + "\"");
            Channel = channel;
            if (withPriority)
                Priority = "Normal";
        }

        /// <summary>
        /// Order data read back by the order manager (USR NAM line).
        /// </summary>
        public string Name
        {
            get { return GetString("USR NAM").Trim('"'); }
            set { SetString("USR NAM", "\"" + value + "\""); }
        }

        /// <summary>
        /// Minilab channel (paper size and surface) of every print of the order.
        /// </summary>
        public int Channel
        {
            get { return m_channel; }
            set { m_channel = value; SetString("PRT CHN", value.ToString("000")); }
        }

        /// <summary>
        /// Printing priority (High/Low), written only for minilabs with express orders.
        /// </summary>
        public string Priority
        {
            get { return GetString("PRT PRI"); }
            set { SetString("PRT PRI", value); }
        }
    }

    public class MRKJob : MRKSection
    {
        public MRKJob(int pid, string imageRelPath, int quantity)
            : base("JOB")
        {
            SetString("PRT PID", pid.ToString("000"));
            SetString("PRT TYP", "STD");
            SetString("PRT QTY", quantity.ToString("000"));
            SetString("IMG FMT", "EXIF2 -J");
            SetString("<IMG SRC", "\"" + imageRelPath + "\"");
        }
    }

    public class MRK
    {
        public MRKHeader Header { get; private set; }
        public List<MRKJob> Jobs { get; private set; }

        public MRK(string tireuseType, int channel, bool withPriority)
        {
            Header = new MRKHeader(tireuseType, channel, withPriority);
            Jobs = new List<MRKJob>();
        }

        public void Write(string file)
        {
            using (StreamWriter writer = new StreamWriter(file, false, Encoding.Default))
            {
                Header.Write(writer);
                foreach (MRKJob job in Jobs)
                    job.Write(writer);
            }
        }
    }

    /// <summary>
    /// One minilab order: folder &lt;base&gt;\o#######, its images in IMAGE\ and the DPOF marker MISC\AUTPRINT.MRK.
    /// The order is written under the name k####### and renamed o####### once complete, so the minilab never takes a half-written order.
    /// </summary>
    public class Order
    {
        public const string IMAGE_DIR = "IMAGE";
        public const string MISC_DIR = "MISC";
        public const string MRK_FILE = "AUTPRINT.MRK";

        private readonly string m_basePath;
        private readonly Terminal m_terminal;
        private readonly List<string> m_images = new List<string>();

        public Order(string tireuseType, string basePath, string name, int channel, Terminal terminal)
            : this(tireuseType, basePath, name, channel, terminal, false)
        {
        }

        /// <param name="withPriority">the minilab takes express orders: the header holds the priority</param>
        public Order(string tireuseType, string basePath, string name, int channel, Terminal terminal, bool withPriority)
        {
            m_basePath = basePath;
            m_terminal = terminal;
            Number = name;
            MRK = new MRK(tireuseType, channel, withPriority);
        }

        public string Number { get; private set; }
        public MRK MRK { get; private set; }
        public Terminal Terminal { get { return m_terminal; } }

        public string AbsolutePath { get { return Path.GetFullPath(Path.Combine(m_basePath, Number)); } }
        private string WorkPath { get { return Path.GetFullPath(Path.Combine(m_basePath, "k" + Number.Substring(1))); } }

        /// <summary>
        /// Adds a print job of the image (copied into the order on Write).
        /// </summary>
        public void AddImage(string imagePath, int quantity)
        {
            m_images.Add(imagePath);
            MRK.Jobs.Add(new MRKJob(MRK.Jobs.Count + 1, "../" + IMAGE_DIR + "/" + Path.GetFileName(imagePath), quantity));
        }

        public void Write()
        {
            string work = WorkPath;
            if (Directory.Exists(AbsolutePath) && !Directory.Exists(work))
                Directory.Move(AbsolutePath, work);
            string imageDir = Path.Combine(work, IMAGE_DIR);
            string miscDir = Path.Combine(work, MISC_DIR);
            Directory.CreateDirectory(imageDir);
            Directory.CreateDirectory(miscDir);
            foreach (string image in m_images)
            {
                string dest = Path.Combine(imageDir, Path.GetFileName(image));
                if (!File.Exists(dest))
                    File.Copy(image, dest);
            }
            MRK.Write(Path.Combine(miscDir, MRK_FILE));
            Directory.Move(work, AbsolutePath);
        }
    }

    /// <summary>
    /// Orders made from one request, in the folder given.
    /// </summary>
    public class OrderCollection : List<Order>
    {
        public OrderCollection(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
