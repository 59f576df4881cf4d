using UnityEngine;

namespace CelebrityFramework.NGUIExtensions
{
	/// <summary>
	/// Sizes the cells of the UIGrid beside it from a base widget and lays the grid out, every frame
	/// while enabled.
	/// </summary>
	[RequireComponent(typeof(UIGrid))]
	public class ResizeGridCells : MonoBehaviour
	{
		//################################################## ACCESSIBLE FIELDS WITH EDITOR
		[SerializeField]
		private UIWidget _baseObject;

		public bool _adaptObjectWidth = true;
		public bool _adaptObjectHeight = true;

		//################################################## PRIVATE FIELDS
		private UIGrid _grid;

		//################################################## PUBLIC METHODS
		public void SetBaseObject(UIWidget baseObject)
		{
			_baseObject = baseObject;
		}

		public void Resize()
		{
			if (_grid == null)
			{
				_grid = GetComponent<UIGrid>();
			}

			if (_baseObject != null)
			{
				if (_adaptObjectWidth)
				{
					_grid.cellWidth = _baseObject.width;
				}
				if (_adaptObjectHeight)
				{
					_grid.cellHeight = _baseObject.height;
				}
			}
			_grid.Reposition();
		}

		//################################################## PRIVATE MONOBEHAVIOUR METHODS
		private void Update()
		{
			Resize();
		}
	}
}
