/// <summary>
/// Names the three coordinate axes X, Y and Z as a serializable choice.
/// </summary>
[System.Serializable]
public enum ConstraintAxis {
    X,
    Y,
    Z,
}
