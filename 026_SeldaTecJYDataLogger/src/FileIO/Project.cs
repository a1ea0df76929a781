using System.Collections.Generic;

namespace SeldaTec.JY.DataLogger.FileIO
{
    /// <summary>
    /// A project is saved as XML (XmlSerializer) at Path; each group's samples lie beside it in "&lt;group&gt;.wvf".
    /// </summary>
    public class Project
    {
        private List<Group> _groups = new List<Group>();

        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// 工程文件(XML)路径
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 工程文件所在目录
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// The groups point back at this project whenever the list is reached, also after XmlSerializer filled it.
        /// </summary>
        public List<Group> Groups
        {
            get { _groups.ForEach(x => x.Parent = this); return _groups; }
            set { _groups = value; }
        }

        public Project()
        {
        }

        /// <summary>
        /// path is the folder of the project: its file is "&lt;name&gt;.xml" there; an empty path is the
        /// current folder, as PrjModelFile uses it.
        /// </summary>
        public Project(int id, string name, string path)
        {
            ID = id;
            Name = name;
            Path = System.IO.Path.Combine(path, name + ".xml");
            Directory = path;
        }
    }
}
