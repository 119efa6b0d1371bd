/// <summary>
/// The screens a banner ad is shown on.
/// </summary>
public enum LocationType
{
	SearchWorld,
	ReportAbuse
}
