using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CurlyNotes.Models;

namespace CurlyNotes
{
    // class NoteRepository
    // 
    // This class manages the data storage for the sticky notes.
    // It creates the collection of notes in memory, and
    // is responsible for reading and writing the contents of the XML file.
	public class NoteRepository
	{
        /// <summary>
        /// One XML file in the roaming application data folder holds every note.
        /// </summary>
        private string _noteCollectionFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Curly Notes.xml");

        public IEnumerable<NoteModel> ReadNotes()
        {
            var serializer = new XmlSerializer(typeof(NoteModelCollection));

            var fileInfo = new FileInfo(_noteCollectionFilePath);
            if (fileInfo.Exists == true)
            {
                TextReader reader = new StreamReader(fileInfo.FullName);

                try
                {
                    // A file that fails to parse is copied to the same name plus ".bak", since the
                    // next save replaces it, and is then handled like a missing one, returning null.
                    // The reader is still closed in finally.
                    var noteModelCollection = (NoteModelCollection)serializer.Deserialize(reader);
                    return noteModelCollection?.Notes;
                }
                catch (Exception)
                {
                    File.Copy(fileInfo.FullName, fileInfo.FullName + ".bak", true);
                }
                finally
                {
                    reader.Close();
                }
            }
            return null;
        }

        public void SaveNotes(IEnumerable<NoteModel> noteModels)
        {
            // Counts first so the collection array is sized exactly. This enumerates noteModels
            // twice.
            var noteModelCollection = new NoteModelCollection(noteModels.Count());
            foreach (var noteModel in noteModels)
            {
                noteModelCollection.Add(noteModel);
            }

            var serializer = new XmlSerializer(typeof(NoteModelCollection));
            // StreamWriter replaces the whole file on every save. The writer is closed even when
            // serializing fails.
            TextWriter writer = new StreamWriter(_noteCollectionFilePath);
            try
            {
                serializer.Serialize(writer, noteModelCollection);
            }
            finally
            {
                writer.Close();
            }
        }
	}
}
