using System;

namespace BrimeVo.Data {
	public struct SqlCountResult {
		public Int32 Count { get; set; }
	}
}
