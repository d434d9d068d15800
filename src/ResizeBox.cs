/*
 * Draws a grip control on a note form and resizes that form while the mouse is dragged on it.
 * MouseDown records the offset between the cursor and the form's bottom-right corner. MouseMove
 * turns the cursor's screen position into a new form size, clamped to at least 150 by 29. MouseUp
 * ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;
using CurlyNotes.Views;

namespace CurlyNotes
{
	/// <summary>
	/// Summary description for ResizeBox.
	/// </summary>
	public class ResizeBox : Control
	{
		int MIN_WIDTH = 150;
		int MIN_HEIGHT = 29;
		
		NoteForm m_parentNote;
		bool m_isResizing;
		Point m_clickOffset;

        public ResizeBox(NoteForm parentNote)
		{
			m_parentNote = parentNote;
			
			Paint += ResizeBox_Paint;
			MouseDown += ResizeBox_MouseDown;
			MouseMove += ResizeBox_MouseMove;
			MouseUp += ResizeBox_MouseUp;

			m_isResizing = false;
			m_clickOffset = new Point();
			m_clickOffset.X = 0;
			m_clickOffset.Y = 0;
		}

        private void ResizeBox_Paint(object sender, PaintEventArgs e)
		{
			// Draw the ticky box on the bottom right corner, and do that
			// 3d boarder thing they do.
			Graphics g = e.Graphics;
			// Outline and fill colors come from the parent note's current color scheme, so a
			// scheme change shows on the next paint.
			var colorScheme = m_parentNote.ColorScheme;
			var rect = new Rectangle(0, 0, Width - 1, Height - 1);
			// Step points a third of the way up from the bottom and in from the right; for a 15 by
			// 15 control, rect is 14 by 14, so both equal 14 - 4 = 10.
			var botthree = (rect.Bottom - rect.Height / 3);
			var rightthree = (rect.Right - rect.Width / 3);
			var outline = new Pen(colorScheme.ResizeBox);
			g.DrawLine(outline, rect.Left, botthree,     rect.Left, rect.Bottom);
			g.DrawLine(outline, rect.Left, botthree,     rightthree, botthree);
			g.DrawLine(outline, rightthree, rect.Top,    rightthree, botthree);
			g.DrawLine(outline, rightthree, rect.Top,    rect.Right, rect.Top);
			outline.Dispose();
			// Fill in the two corners
			var back = new SolidBrush(colorScheme.ResizeBoxBack);
			g.FillRectangle(back,
				rect.Left + 1, botthree + 1, rect.Right - 1, rect.Bottom - 1);
			g.FillRectangle(back,
				rightthree + 1, rect.Top + 1, rect.Right - 1, rect.Bottom - 1);
			back.Dispose();
			var corner = new Pen(colorScheme.ResizeBoxBack);
			g.DrawLine(corner, rect.Right - 1, rect.Bottom - 1, rect.Right, rect.Bottom);
			corner.Dispose();
		}

        private void ResizeBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (m_isResizing == false)
			{
				m_isResizing = true;
				// Cursor distance to the control's far corner plus the gap from the control's
				// edges to the form's edges, so the form keeps that same margin under the cursor
				// during the drag.
				m_clickOffset = new Point(
					(this.Width - e.X) + (m_parentNote.Width - this.Right),
					(this.Height - e.Y) + (m_parentNote.Height - this.Bottom));
			}
		}

        private void ResizeBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (m_isResizing == true)
			{
				var cursorPosition = this.PointToScreen(new Point(e.X, e.Y));
				// Cursor screen X plus offset minus the form's screen Left gives the width; for
				// example 500 + 12 - 300 = 212.
				var newX = (cursorPosition.X) + m_clickOffset.X - m_parentNote.Left;
				var newY = (cursorPosition.Y) + m_clickOffset.Y - m_parentNote.Top;
				if (newX <= this.MIN_WIDTH)
				{
					newX = this.MIN_WIDTH;
				}
				if (newY <= this.MIN_HEIGHT)
				{
					newY = this.MIN_HEIGHT;
				}
				
				m_parentNote.Size = new Size(newX, newY);
				// Redraw the ticky box over and over
				m_parentNote.Invalidate();
			}
		}

        private void ResizeBox_MouseUp(object sender, MouseEventArgs e)
		{
			if (m_isResizing == true)
			{
				m_isResizing = false;
			}
		}
	}
}
