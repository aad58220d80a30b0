namespace CL.Entity
{
	/// <summary>
	/// What was done to a row, as BaseData.InsertLog records it.
	/// </summary>
	public enum DataState
	{
		Insert,
		Update,
		Delete
	}
}
