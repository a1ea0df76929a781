/*
 * Serializes a Project to XML and back. Writing uses the Path of the project passed in and
 * overwrites that file. Reading deserializes from the stored project's Path, then replaces Name,
 * Path and Directory with the stored project's values.
 */
using System.Xml.Serialization;
using System.IO;

namespace SeldaTec.JY.DataLogger.FileIO
{
    public class PrjModelFile
    {
        private Project prj;
        public PrjModelFile(string sModelPrjName)
        {
            
         prj = new Project(0, sModelPrjName, "");
        
        }

        public void WritePrjModelFile(Project prj)
        {
            XmlSerializer ser = new XmlSerializer(prj.GetType());
            StreamWriter myWriter = new StreamWriter(prj.Path);
            ser.Serialize(myWriter, prj);
            myWriter.Close();
        }
        public Project ReadPrjModelFile()
        {
             XmlSerializer ser = new XmlSerializer(prj.GetType());
             StreamReader myReader = new StreamReader(prj.Path);
             Project expect = (Project)ser.Deserialize(myReader);
             myReader.Close();
             // The deserialized values for these three members are discarded in favour of the
             // stored project's.
             expect.Name = prj.Name;
             expect.Path = prj.Path;
             expect.Directory = prj.Directory;
             return expect;

        }
    }
}
