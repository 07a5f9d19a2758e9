/// <summary>
/// An element WeightedRandomization.Choose can pick, with chance proportional to probability.
/// </summary>
public interface IWeighted
{
    int probability { get; set; }
}
