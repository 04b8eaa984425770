/// <summary>
/// Plain data holder for one gift entry: an id, a prop id with a count, a weight and probability, a
/// surprise flag, and two state flags for whether the gift is opened or received. Every property
/// reads and writes its backing field directly, with no checks.
/// </summary>
public class Gift
{
	private bool isGet;

	private bool isOpen;

	private int id;

	private int prop_id;

	private int num;

	private int weight;

	private float probability;

	private bool is_surprise;

	public bool IsGet
	{
		get
		{
			return this.isGet;
		}
		set
		{
			this.isGet = value;
		}
	}
	
	public bool IsOpen
	{
		get
		{
			return this.isOpen;
		}
		set
		{
			this.isOpen = value;
		}
	}
	
	public int Prop_id
	{
		get
		{
			return this.prop_id;
		}
		set
		{
			this.prop_id = value;
		}
	}
	
	public int Num
	{
		get
		{
			return this.num;
		}
		set
		{
			this.num = value;
		}
	}
	
	public bool Is_surprise
	{
		get
		{
			return this.is_surprise;
		}
		set
		{
			this.is_surprise = value;
		}
	}
	
	public int Weight
	{
		get
		{
			return this.weight;
		}
		set
		{
			this.weight = value;
		}
	}
	
	public int Id
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}
	
	public float Probability
	{
		get
		{
			return this.probability;
		}
		set
		{
			this.probability = value;
		}
	}

	public Gift()
	{
		// Both state flags start false, so a new gift is neither opened nor received; bool fields
		// already default to false, so these assignments only make that explicit.
		this.isOpen = false;
		this.isGet = false;
	}
}
