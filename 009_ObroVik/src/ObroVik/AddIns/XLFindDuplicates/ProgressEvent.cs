/*
 * Splits progress reporting across nested stages. The root wraps ProgressValueArgs on a 0–100000
 * scale, and GetChild gives a child a range the size of the parent's step. Children pass text,
 * value steps and Cancel up to the root. For example, root UpdateCount = 4 gives a step of 25000,
 * and a child with UpdateCount = 5 then adds 5000 per UpdateValue.
 */
using ObroVik.AddIns.Templates;
using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLFindDuplicates {
	[ComVisible(false)]
	internal class ProgressEvent {
		private int maxValue = 100000;
		private ProgressValueArgs pe;
		private ProgressEvent owner;
		private double position = 0;
		private double step;
		
		internal ProgressEvent(ProgressValueArgs e) {
			pe = e;
			owner = null;
			e.MaxValue = maxValue;
		}

		internal ProgressEvent(ProgressEvent owner, int maxValue) {
			this.owner = owner;
			this.maxValue = maxValue;
			this.step = maxValue;
		}

		internal int UpdateCount {
			set {
				this.step = (double)maxValue / value;
			}
		}

		internal bool Cancel {
			get {
				if (owner != null)
					return owner.Cancel;
				return pe.Cancel;
			}
		}

		internal void UpdateText(string text) {
			if (owner != null) {
				owner.UpdateText(text);
				return;
			}
			pe.Text = text;
		}

		internal void UpdateValue() {
			updateValue(step);
		}

		private void updateValue(double value) {
			if (owner != null) {
				owner.updateValue(value);
				return;
			}
			// Once the position reaches maxValue it stops growing, but the rounded position is
			// still reported.
			if (this.position < maxValue)
				this.position += value;
			pe.UpdatePosition((int)Math.Round(position));
		}

		internal ProgressEvent GetChild() {
			return new ProgressEvent(this, (int)Math.Round(step));
		}
	}
}
