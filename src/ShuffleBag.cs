using System.Collections.Generic;

/// <summary>
/// Hands out every item once in random order, then refills and starts again.
/// </summary>
public class ShuffleBag<T>
{
	private T[] items;
	private List<T> bag = new List<T>();

	public ShuffleBag(T[] items)
	{
		this.items = items;
	}

	public T Next()
	{
		if (bag.Count == 0)
		{
			bag.AddRange(items);
		}
		int index = UnityEngine.Random.Range(0, bag.Count);
		T item = bag[index];
		bag.RemoveAt(index);
		return item;
	}
}
