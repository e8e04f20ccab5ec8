/*
 * Contract for a single-choice picker: localized title and button texts, the current selection,
 * and the items grouped into sections.
 */
using System.Collections.Generic;
using BrimeVo.Data;
using BrimeVo.Models;
using CommonServiceLocator;
using BrimeVo.Services;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
	public interface ISingleSelectionSource<T>
	{
		string Title { get; }
		string CancelText { get; }
		string DoneText { get; }

		T SelectedItem { get; set; }
		IReadOnlyList<Section<T>> Sections { get; }
	}
}
