using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DlaNexo_WPF.Wspolne
{
	public class ViewboxPanel : Panel
	{
		private double scale;

		protected override Size MeasureOverride(Size availableSize)
		{
			var totalHeight = 0.0;
			var childSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

			// The first loop determines the overall scaling factor.
			foreach (UIElement child in Children)
			{
				// Measure with both Height and Width as PositiveInfinity.
				child.Measure(childSize);
				totalHeight += child.DesiredSize.Height;
			}
			// This scale makes the children's stacked natural heights fill the available height.
			// For example, two children 100 high in 300 of height give 1.5.
			scale = availableSize.Height / totalHeight;

			// Another loop might reduce the scaling factor.
			foreach (UIElement child in Children)
			{
				var width = child.DesiredSize.Width;

				// At scale 1.5, a child 250 wide needs 375; with only 300 of width, the scale
				// drops to 1.2.
				if (width * scale > availableSize.Width)
					scale = availableSize.Width / width;
			}
			return availableSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// The second loop applies a ScaleTransform at each child to achieve the scaling factor
			// while positioning all elements in ascending y direction.
			Transform transform = new ScaleTransform(scale, scale);
			var totalHeight = 0.0;

			foreach (UIElement child in Children)
			{
				child.RenderTransform = transform;
				// The offset is scaled, but the size is not, because RenderTransform enlarges the
				// child. Width / scale spans finalSize.Width once scaled.
				child.Arrange(new Rect(new Point(0, scale * totalHeight),
					new Size(finalSize.Width / scale, child.DesiredSize.Height)));
				totalHeight += child.DesiredSize.Height;
			}
			return finalSize;
		}
	}
}
