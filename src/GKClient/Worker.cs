namespace GKClient
{
	/// <summary>A timed job of the city: a building, research, training or a march to x,y.</summary>
	public class Worker
	{
		public long id;
		public WorkerType type;
		public int x;
		public int y;
		public int endTime;
	}
}
