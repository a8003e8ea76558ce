/// <summary>
/// Holds one item record of id, count, name, type, two prices, level and description, built empty,
/// from id and count alone, from every field, or as a field-by-field copy of another instance;
/// ToDescribe formats it for display.
/// </summary>
public class DSObject {
    public int id;
    public int num;
    public string _name;
    public int type;
    public int price_m;
    public int price_g;
    public int level;
    public string describe;

    public DSObject() { }


    public DSObject(int id, int num) {
        this.id = id;
        this.num = num;
    }

    public DSObject(int id,int num, string name,int type, int price_m,int price_g, int level,string describe) {
        this.id = id;
        this.num = num;
        this._name = name;
        this.type = type;
        this.price_m = price_m;
        this.price_g = price_g;
        this.level = level;
        this.describe = describe;
    }

    public DSObject(DSObject obj) {
        this.id = obj.id;
        this.num = obj.num;
        this._name = obj._name;
        this.type = obj.type;
        this.price_m = obj.price_m;
        this.price_g = obj.price_g;
        this.level = obj.level;
        this.describe = obj.describe;
    }

    public string ToDescribe() {
        // A null name or description concatenates as empty text, so the result always keeps the
        // newline.
        return _name+"\n"+describe;
    }
}
