using System.Drawing;
using System.Windows.Forms;
using CurlyNotes.Models;

namespace CurlyNotes.Views.Controls
{
    /// <summary>
    /// Small button drawn in the note's drag-bar colour with a cross in the close-box colour. A
    /// press and release inside it calls the parent note's CloseNote.
    /// </summary>
    public class CloseBox : Control
    {
        private NoteForm m_parentNote;
        /// <summary>
        /// True from mouse down until mouse up, whether the release lands inside or not.
        /// </summary>
        private bool m_isClosing;

        public CloseBox(NoteForm parentNote)
        {
            // Store parent note
            m_parentNote = parentNote;

            // Setup events
            Paint += new PaintEventHandler(CloseBox_Paint);
            MouseDown += new MouseEventHandler(CloseBox_MouseDown);
            MouseUp += new MouseEventHandler(CloseBox_MouseUp);

            // No closing events
            m_isClosing = false;
        }

        private void CloseBox_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            // Get color scheme
            ColorSchemeModel schemeColors = m_parentNote.ColorScheme;

            // Draw background
            SolidBrush brush = new SolidBrush(schemeColors.DragBar);
            g.FillRectangle(brush, r.Left, r.Top, r.Right + 1, r.Bottom + 1);
            brush.Dispose();

            // Area for drawing
            r.Inflate(-3, -3);

            // Draw cross
            Pen pen = new Pen(schemeColors.CloseBox, 2.0f);
            g.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
            g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Top);
            pen.Dispose();
        }

        private void CloseBox_MouseDown(object sender, MouseEventArgs e)
        {
            m_isClosing = true;
        }

        private void CloseBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_isClosing)
            {
                // Cleared after any release, inside or outside, so the next press starts over.
                m_isClosing = false;
                if (ClientRectangle.Contains(e.X, e.Y))
                {
                    m_parentNote.CloseNote();
                }
            }
        }
    }
}
