/*
 * Row shape with one Count property, for mapping the result of a raw SQL count query.
 */
using System;

namespace BrimeVo.Data {
	public class SqlCountResult {
		public Int32 Count { get; set; }
	}
}
