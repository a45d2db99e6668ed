using System.IO;

namespace SpeechAnalyzer
{
    public class File_OP
    {
        /// <summary>
        /// Writes text into the file; with append the text is added at its end, so runs saved under
        /// one name share the file.
        /// </summary>
        public void Text_into_file(string file_name, string text, bool append)
        {
            using (StreamWriter writer = new StreamWriter(file_name, append))
            {
                writer.Write(text);
            }
        }
    }
}
