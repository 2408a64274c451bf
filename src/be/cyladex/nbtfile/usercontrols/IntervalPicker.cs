/*
 * Shows a number of seconds as hours, minutes and seconds in three spinners and adds them back
 * together. SetInterval clamps its input before splitting it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.nbtfile.usercontrols
{
	/// <summary>
	/// Picks a time interval as hours, minutes and seconds; the interval is a number of seconds.
	/// </summary>
	public class IntervalPicker : UserControl
	{
		private const int MAX_HOURS = 999;

		private NumericUpDown nudHours;
		private NumericUpDown nudMinutes;
		private NumericUpDown nudSeconds;
		private Label lblHours;
		private Label lblMinutes;
		private Label lblSeconds;

		public IntervalPicker()
		{
			InitializeComponent();
		}

		public int GetInterval()
		{
			// For example, 1 h 2 m 3 s gives 3600 + 120 + 3 = 3723.
			return (int)nudHours.Value * 3600 + (int)nudMinutes.Value * 60 + (int)nudSeconds.Value;
		}

		/// <summary>
		/// Shows the interval; a negative one as 0 and one beyond the largest number of hours as
		/// that largest number.
		/// </summary>
		public void SetInterval(int seconds)
		{
			if (seconds < 0)
			{
				seconds = 0;
			}
			int hours = seconds / 3600;
			// A value of 3,600,000 s (1000 h) or more shows as 999:59:59. Just below that,
			// 3,599,999 s splits into exactly the same display.
			if (hours > MAX_HOURS)
			{
				nudHours.Value = MAX_HOURS;
				nudMinutes.Value = 59;
				nudSeconds.Value = 59;
				return;
			}
			nudHours.Value = hours;
			// For 3723 s this gives 2 minutes, and the line below gives 3 seconds.
			nudMinutes.Value = (seconds % 3600) / 60;
			nudSeconds.Value = seconds % 60;
		}

		private void InitializeComponent()
		{
			nudHours = new NumericUpDown();
			nudMinutes = new NumericUpDown();
			nudSeconds = new NumericUpDown();
			lblHours = new Label();
			lblMinutes = new Label();
			lblSeconds = new Label();
			SuspendLayout();
			nudHours.Location = new Point(0, 0);
			nudHours.Maximum = MAX_HOURS;
			nudHours.Name = "nudHours";
			nudHours.Size = new Size(45, 20);
			nudHours.TabIndex = 0;
			lblHours.AutoSize = true;
			lblHours.Location = new Point(46, 3);
			lblHours.Name = "lblHours";
			lblHours.Text = "h";
			nudMinutes.Location = new Point(62, 0);
			nudMinutes.Maximum = 59;
			nudMinutes.Name = "nudMinutes";
			nudMinutes.Size = new Size(40, 20);
			nudMinutes.TabIndex = 1;
			lblMinutes.AutoSize = true;
			lblMinutes.Location = new Point(103, 3);
			lblMinutes.Name = "lblMinutes";
			lblMinutes.Text = "m";
			nudSeconds.Location = new Point(121, 0);
			nudSeconds.Maximum = 59;
			nudSeconds.Name = "nudSeconds";
			nudSeconds.Size = new Size(40, 20);
			nudSeconds.TabIndex = 2;
			lblSeconds.AutoSize = true;
			lblSeconds.Location = new Point(162, 3);
			lblSeconds.Name = "lblSeconds";
			lblSeconds.Text = "s";
			Controls.Add(nudHours);
			Controls.Add(lblHours);
			Controls.Add(nudMinutes);
			Controls.Add(lblMinutes);
			Controls.Add(nudSeconds);
			Controls.Add(lblSeconds);
			Name = "IntervalPicker";
			Size = new Size(180, 22);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
