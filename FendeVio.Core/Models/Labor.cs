namespace FendeVio.Models;

public enum LaborCategory
{
    Fabrication,
    Installation,
    Glazing,
    Miscellaneous
}

public class LaborSettings
{
}

public class LaborRuleset
{
}

public class LaborRateCategory
{
}

public class LaborLineItemResult
{
}

/// <summary>A cut the optimizer could not fit on its stock.</summary>
public class CutLengthError
{
}
