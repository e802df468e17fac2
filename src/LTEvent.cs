/// <summary>
/// Plain carrier. Receivers cast data to the type they expect.
/// </summary>
public class LTEvent {

    public int id; // идентификатор ивента
    public object data; // данные, связанные с ивентом

    public LTEvent(int id, object data) {

        this.id = id;
        this.data = data;

    }

}
