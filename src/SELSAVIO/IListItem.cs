/*
 * Contract for a row shown by a GKListView: the item carries its data, index, size, position and
 * type, and it supports an edit mode with check state.
 */
using System;
using UnityEngine;

namespace SELSAVIO
{
	public interface IListItem
	{
		ListContent listContent
		{
			get;
			set;
		}

		object Data
		{
			get;
			set;
		}

		bool Visible
		{
			get;
			set;
		}

		int ItemIndex
		{
			get;
			set;
		}

		float Width
		{
			get;
		}

		float Height
		{
			get;
		}

		Vector3 Position
		{
			get;
			set;
		}

		GKListView ListView
		{
			get;
			set;
		}

		string Type
		{
			get;
		}

		bool IsChecked();

		void EnterEditMod(bool needAnimation = true);

		void QuitEditMod(bool needAnimation = true);

		void OnCheck(bool isChecked);
	}
}
