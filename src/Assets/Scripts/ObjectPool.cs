/*
 * A stack of reusable objects, prefilled with count objects made by the factory. pop makes a new
 * object when the stack is empty, and push ignores an object that is already inside.
 */
using System.Collections.Generic;

public class ObjectPool<T> where T : class
{
	private Stack<T> pool = new Stack<T>();
	private System.Func<T> factory;

	public ObjectPool(int count, System.Func<T> factory)
	{
		this.factory = factory;

		for (int i = 0; i < count; i++)
		{
			pool.Push(factory());
		}
	}

	public T pop()
	{
		return pool.Count > 0 ? pool.Pop() : factory();
	}

	public void push(T obj)
	{
		// 같은 오브젝트가 두 번 들어가지 않게
		if (!pool.Contains(obj))
		{
			pool.Push(obj);
		}
	}
}
