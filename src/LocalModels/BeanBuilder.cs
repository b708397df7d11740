/*
 * Declares what a table record type supplies: a blank-instance factory and its table file name.
 */
using LocalModels;
namespace LocalModels {
    public interface BeanBuilder{
        LocalBean createBean();
        //获取表格文件名称
        string GetFilename();
    }
}
