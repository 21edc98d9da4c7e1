/*
 * Draws watermark content at half opacity over a control as an adorner. It is visible only while
 * the control is, and it takes the control's rendered size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace OutlookConnector
{
    internal class WatermarkAdorner : Adorner
    {
        private readonly ContentPresenter contentPresenter;

        public WatermarkAdorner(UIElement adornedElement, object watermark)
            : base(adornedElement)
        {
            // Mouse input passes through to the control underneath.
            this.IsHitTestVisible = false;

            this.contentPresenter = new ContentPresenter();

            this.contentPresenter.Content = watermark;

            this.contentPresenter.Opacity = 0.5;

            // Offsets the content by the control's margin plus padding, so it lines up with where
            // the control draws its own content.
            this.contentPresenter.Margin = new Thickness(
                this.Control.Margin.Left + this.Control.Padding.Left,
                this.Control.Margin.Top + this.Control.Padding.Top, 0, 0);

            // List-like controls get a centered watermark. ComboBox is also an ItemsControl but
            // keeps the top-left placement.
            if (this.Control is ItemsControl && !(this.Control is ComboBox))
            {
                this.contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                this.contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            var visibilityBinding = new Binding("IsVisible");
            visibilityBinding.Source = adornedElement;
            visibilityBinding.Converter = new BooleanToVisibilityConverter();
            this.SetBinding(VisibilityProperty, visibilityBinding);
        }

        protected override int VisualChildrenCount => 1;

        /// <summary>
        /// The adorned element must be a Control; any other element makes the constructor throw an
        /// InvalidCastException.
        /// </summary>
        private Control Control => (Control)this.AdornedElement;

        protected override Visual GetVisualChild(int index)
        {
            return this.contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.contentPresenter.Measure(this.Control.RenderSize);

            return this.Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.contentPresenter.Arrange(new Rect(finalSize));

            return finalSize;
        }
    }
}
