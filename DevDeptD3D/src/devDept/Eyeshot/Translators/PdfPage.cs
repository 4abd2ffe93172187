using System;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
namespace devDept.Eyeshot.Translators
{
	/// <summary>Represent a PDF page.</summary>
	public class PdfPage
	{
        /// <summary>
        /// Internal constructor, so pages are created only inside this assembly; callers receive
        /// them already populated.
        /// </summary>
        internal PdfPage()
        {
        }

        /// <summary>
        /// Entities starts as an empty array rather than null, so a fresh page enumerates safely;
        /// the setter accepts any value, including null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Entity[] entities = Array.Empty<Entity>();
        /// <summary>Page Entities.</summary>
        public Entity[] Entities { get { return entities; } set { entities = value; } }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Size2D size;
        /// <summary>Page Size.</summary>
        public Size2D Size { get { return size; } set { size = value; } }

        /// <summary>
        /// Viewports has no initializer and stays null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        Tuple<RectangleF, double>[] viewports;
        /// <summary>The list of the rectangle and the scale recovered from the original file.</summary>
        public Tuple<RectangleF, double>[] Viewports { get { return viewports; } set { viewports = value; } }
    }
}
