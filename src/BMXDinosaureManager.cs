// The BMX dinosaurs, recycled as ObjectRecyclerManagement does.
public class BMXDinosaureManager : ObjectRecyclerManagement {
}
