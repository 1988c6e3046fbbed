using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace CastomLauncher.Model
{
	static class AnimationTool
	{
		/// <summary>
		/// Drops element from where its Margin puts it down to window Y toY, moving it byX
		/// sideways; it lands within a second and stays there.
		/// </summary>
		public static void FallingMoveTo(FrameworkElement element, double toY, double byX)
		{
			TranslateTransform trans = new TranslateTransform();
			element.RenderTransform = trans;

			Duration duration = new Duration(TimeSpan.FromSeconds(1));
			// 落下なので加速させる
			DoubleAnimation fall = new DoubleAnimation(0, toY - element.Margin.Top, duration);
			fall.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseIn };

			trans.BeginAnimation(TranslateTransform.YProperty, fall);
			trans.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0, byX, duration));
		}
	}
}
