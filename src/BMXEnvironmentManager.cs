// The BMX scenery, recycled as ObjectRecyclerManagement does.
public class BMXEnvironmentManager : ObjectRecyclerManagement {
}
