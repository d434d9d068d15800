/*
 * Wraps note models in an array with a Version attribute, so XmlSerializer writes one CurlyNotes
 * root element holding a Note element per entry.
 */
using System.Xml.Serialization;
using CurlyNotes.Models;

namespace CurlyNotes
{
    // Store notes in a collection to simplify XML serialization
	[XmlRoot("CurlyNotes")]
	public class NoteModelCollection
	{
		NoteModel[] m_noteFiles;
		
		int m_count;

		string m_version = "2";

		public NoteModelCollection()
		{
			m_noteFiles = new NoteModel[1];
		}
		
		public NoteModelCollection(int size)
		{
			m_noteFiles = new NoteModel[size];
		}

		[XmlAttribute("Version")]
		public string Version
		{
			get
			{
				return m_version;
			}
			set
			{
				m_version = value;
			}
		}
		
		[XmlElement("Note")]
		public NoteModel[] Notes
		{
			get
			{
				return m_noteFiles;
			}
			set
			{
				m_noteFiles = value;
			}
		}
		
		/// <summary>
		/// Fills slots in order; the array size is fixed when constructed, so adding past its
		/// length throws IndexOutOfRangeException.
		/// </summary>
		public void Add(NoteModel note)
		{
			m_noteFiles[m_count] = note;
			m_count++;
		}
	}
}
