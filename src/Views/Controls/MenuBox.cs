/*
 * Draws a three-dot button in the parent note's current colors, with normal, hovering and pressed
 * looks. It calls the parent's OnMenuButtonClick when a press is released inside its bounds. A
 * press runs from MouseDown to MouseUp. While it lasts, MouseMove redraws only when the pointer
 * crosses the control's edge, and enter or leave events draw nothing. Each draw reads the parent's
 * ColorScheme at that moment, so a scheme change appears on the next redraw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CurlyNotes.Models;

namespace CurlyNotes.Views.Controls
{
    public class MenuBox : Control
    {
        /// <summary>
        /// Supplies the colors for every draw and receives the click. It must be set before the
        /// first paint.
        /// </summary>
        private NoteForm m_parentNote;
        /// <summary>
        /// True from MouseDown until MouseUp. While it is set, Paint uses the pressed look and the
        /// hover redraws are skipped.
        /// </summary>
        private bool m_isPressed;
        /// <summary>
        /// Records whether the pointer was inside during the current press, so redraws happen only
        /// when this changes.
        /// </summary>
        private bool m_isOverMenuBox;

        public MenuBox(NoteForm parentNote)
        {
            // Store parent note
            m_parentNote = parentNote;

            // Setup events
            Paint += new PaintEventHandler(MenuBox_Paint);
            MouseDown += new MouseEventHandler(MenuBox_MouseDown);
            MouseMove += new MouseEventHandler(MenuBox_MouseMove);
            MouseUp += new MouseEventHandler(MenuBox_MouseUp);
            MouseEnter += new EventHandler(MenuBox_MouseEnter);
            MouseLeave += new EventHandler(MenuBox_MouseLeave);

            // Not pressed
            m_isPressed = false;
            m_isOverMenuBox = false;
        }

        /// <summary>
        /// Paint chooses only between the pressed and normal looks. The hover look is drawn only on
        /// MouseEnter, so a repaint while hovering shows the normal look.
        /// </summary>
        private void MenuBox_Paint(object sender, PaintEventArgs e)
        {
            if (m_isPressed)
            {
                DrawHilited();
            }
            else
            {
                DrawNormal();
            }
        }

        private void DrawNormal()
        {
            // Graphics
            Graphics g = CreateGraphics();
            // The rectangle is one pixel smaller than the control so the outline's right and
            // bottom edges land inside it. For a 20 by 12 control, r spans 0..19 by 0..11, and the
            // fill width r.Right + 1 is 20, covering the whole control.
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            // Get color scheme
            ColorSchemeModel schemeColors = m_parentNote.ColorScheme;

            // Draw background
            g.FillRectangle(new SolidBrush(schemeColors.DragBar), r.Left, r.Top, r.Right + 1, r.Bottom + 1);

            // Area for drawing
            r.Inflate(-2, -3);

            // Draw dots
            DrawDots(g, r, schemeColors.CloseBox);
            g.Dispose();
        }

        private void DrawHovering()
        {
            // Graphics
            Graphics g = CreateGraphics();
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            // Get color scheme
            ColorSchemeModel schemeColors = m_parentNote.ColorScheme;

            // Draw background
            g.FillRectangle(new SolidBrush(schemeColors.DragBar), r.Left, r.Top, r.Right + 1, r.Bottom + 1);
            Pen pen = new Pen(schemeColors.CloseBox, 1.0f);
            // Left and Top are 0, so passing Right and Bottom as the width and height draws the
            // outline on the last pixel column and row.
            g.DrawRectangle(pen, r.Left, r.Top, r.Right, r.Bottom);
            pen.Dispose();

            // Area for drawing
            r.Inflate(-2, -3);

            // Draw dots
            DrawDots(g, r, schemeColors.CloseBox);
            g.Dispose();
        }

        /// <summary>
        /// The colors are swapped here: the fill uses CloseBox and the dots use DragBar, giving the
        /// inverted pressed look.
        /// </summary>
        private void DrawHilited()
        {
            // Graphics
            Graphics g = CreateGraphics();
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            // Get color scheme
            ColorSchemeModel schemeColors = m_parentNote.ColorScheme;

            // Draw background
            g.FillRectangle(new SolidBrush(schemeColors.CloseBox), r.Left, r.Top, r.Right + 1, r.Bottom + 1);

            // Area for drawing
            r.Inflate(-2, -3);

            // Draw dots
            DrawDots(g, r, schemeColors.DragBar);
            g.Dispose();
        }

        private void DrawDots(Graphics g, Rectangle rect, Color color)
        {
            // Each dot gets a third of the area's width. For a 20 by 12 control, the area shrunk
            // by Inflate(-2, -3) is 15 by 5 at (2, 3), so dotWidth is 5. Dot i then sits at x = 2
            // + 5i, y = 3, sized 5 by 5, and shrinking it by one pixel per side leaves a 3 by 3
            // dot with gaps between.
            double dotWidth = rect.Width / 3.0;
            SolidBrush brush = new SolidBrush(color);
            for (int i = 0; i < 3; i++)
            {
                Rectangle dot = new Rectangle(Convert.ToInt32(rect.X + (dotWidth * i)), Convert.ToInt32(rect.Y + ((rect.Height - dotWidth) / 2)), Convert.ToInt32(dotWidth), Convert.ToInt32(dotWidth));
                dot.Inflate(-1, -1);
                g.FillEllipse(brush, dot);
            }
            brush.Dispose();
        }

        /// <summary>
        /// Any mouse button starts a press and shows the pressed look at once.
        /// </summary>
        private void MenuBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_isPressed)
            {
                m_isPressed = true;
                DrawHilited();
            }
        }

        void MenuBox_MouseEnter(object sender, EventArgs e)
        {
            if (!m_isPressed)
            {
                DrawHovering();
            }
        }

        void MenuBox_MouseLeave(object sender, EventArgs e)
        {
            if (!m_isPressed)
            {
                DrawNormal();
            }
        }

        private void MenuBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_isPressed)
            {
                // Testing a one-pixel rectangle at the pointer amounts to a point-in-control test.
                // While a button is held, positions outside the control arrive here too.
                Rectangle r1 = new Rectangle(e.X, e.Y, 1, 1);
                Rectangle r2 = new Rectangle(0, 0, Width, Height);
                if (r2.IntersectsWith(r1))
                {
                    if (!m_isOverMenuBox)
                    {
                        DrawHilited();
                        m_isOverMenuBox = true;
                    }
                }
                else
                {
                    if (m_isOverMenuBox)
                    {
                        DrawNormal();
                        m_isOverMenuBox = false;
                    }
                }
            }
        }

        private void MenuBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_isPressed)
            {
                Rectangle r1 = new Rectangle(e.X, e.Y, 1, 1);
                Rectangle r2 = new Rectangle(0, 0, Width, Height);
                if (r2.IntersectsWith(r1))
                {
                    // The button is redrawn normal before the parent handles the click. The press
                    // flag is cleared afterwards, whether the release was inside or outside the
                    // control.
                    DrawNormal();
                    m_parentNote.OnMenuButtonClick();
                }
                m_isPressed = false;
            }
        }
    }
}
