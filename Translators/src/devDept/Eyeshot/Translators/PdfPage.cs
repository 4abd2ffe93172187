using System;
using System.Diagnostics;
using System.Drawing;
using devDept.Eyeshot.Entities;

namespace devDept.Eyeshot.Translators
{
	/// <summary>
	/// Represents a page in a PDF document.
	/// </summary>
	/// <remarks>
	/// Valid only for translators that allow reading multipage PDFs.
	/// </remarks>
	public class PdfPage
	{
		/// <summary>
		/// The debugger hides these backing fields because the public properties of the same name
		/// already show the values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		Geometry.Size2D _size;
		/// <summary>
		/// A page starts with no viewport array at all, so the value is null until the import sets
		/// it, not an empty array.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		(RectangleF Bounds, double Scale)[] _viewports = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		Entity[] _entities = Array.Empty<Entity>();

		/// <summary>
		/// Only the import code creates pages. Entities starts empty, so it can be read before
		/// anything is assigned.
		/// </summary>
		internal PdfPage() { }

		/// <summary>
		/// Gets the size of the page.
		/// </summary>
		public Geometry.Size2D Size { get { return _size; } set { _size = value; } }
		/// <summary>
		/// Gets the drawing entities present in the page.
		/// </summary>
		public Entity[] Entities { get { return _entities; } set { _entities = value; } }
		/// <summary>
		/// Gets the viewports present in the page.
		/// </summary>
		public (RectangleF Bounds, double Scale)[] Viewports { get { return _viewports; } set { _viewports = value; } }
	}
}
